/*
 * Init sizes a canvas texture like the finished picture. It fills the canvas from the saved
 * colours, or from the unpainted picture when there is no save or a reset was asked for. It
 * records every non-transparent texel with its goal colour, plus the palette of distinct goal
 * colours. The canvas is shown as a RawImage with a collider under CreateParent and saved at once,
 * so SetCreateNum and IsReset must be called before Init. SetPixel maps a point to a texel, paints
 * it and saves, and SaveImage stores all texels and sets or clears the finished mark.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The 2D painting: picture n's colours ("2D/Textures/n+1") are the goal, its unpainted picture
/// ("n+2") the start; the canvas is shown under the UI's CreateParent and its progress is saved under
/// the name n+1.
/// </summary>
public class PixelFillingColor : MonoBehaviour
{
    //画布显示的宽度
    private float m_fShowWidth = 600.0f;

    private int m_iCreateNum;
    private bool m_bIsReset;
    private Texture2D m_texCanvas;
    private Transform m_createParent;
    private float m_fPixelSize;
    private float m_fScale = 1f;

    //所有像素点，键为"x-y"
    public Dictionary<string, PixelColorItem> pDicColorItem { get; private set; }
    //图中所有颜色
    public List<Color> pLstColor { get; private set; }
    public RawImage pRawImage { get; private set; }

    /// <summary>
    /// Picture 0 is saved as "1", the same name its goal texture is loaded by.
    /// </summary>
    private string pSaveName { get { return (m_iCreateNum + 1).ToString(); } }

    public void SetCreateNum(int _num)
    {
        m_iCreateNum = _num;
    }

    //是否重新开始
    public void IsReset(bool _b)
    {
        m_bIsReset = _b;
    }

    public void Init()
    {
        Texture2D texFinish = ResourcesManage.Instance.LoadTexture("2D/Textures/", pSaveName);
        Texture2D texInit = ResourcesManage.Instance.LoadTexture("2D/Textures/", (m_iCreateNum + 2).ToString());
        // A reset ignores the save, so the canvas starts unpainted and the first SaveImage
        // overwrites the old progress.
        SaveImageData saveData = m_bIsReset ? null : PlayerData.Instance.GetSaveImageData(pSaveName);
        List<Color> lstSave = saveData != null ? saveData.GetLstColor() : null;

        m_texCanvas = new Texture2D(texFinish.width, texFinish.height);
        m_texCanvas.filterMode = FilterMode.Point;
        pDicColorItem = new Dictionary<string, PixelColorItem>();
        pLstColor = new List<Color>();
        for (int y = 0; y < texFinish.height; y++)
        {
            for (int x = 0; x < texFinish.width; x++)
            {
                Color color = texFinish.GetPixel(x, y);
                // The saved list is read row by row, so texel (3,2) of a 10-wide picture is entry
                // 2*10+3 = 23.
                m_texCanvas.SetPixel(x, y, lstSave != null ? lstSave[y * texFinish.width + x] : texInit.GetPixel(x, y));
                //透明的点不用填色
                if (color.a <= 0f)
                {
                    continue;
                }
                PixelColorItem item = new PixelColorItem();
                item.pPixelFillingColor = this;
                item.finishColor = color;
                item.initColor = texInit.GetPixel(x, y);
                item.x = x;
                item.y = y;
                item.key = x + "-" + y;
                pDicColorItem.Add(item.key, item);
                // The palette keeps first-seen order, scanning from the bottom row up.
                if (!pLstColor.Contains(color))
                {
                    pLstColor.Add(color);
                }
            }
        }
        m_texCanvas.Apply();

        //画布放在UI的CreateParent下，带Pixel标签的碰撞体接收点击
        m_createParent = YZDDUIManage.Instance.pCamera2D.transform.GetChild(0).Find("CreateParent");
        m_createParent.localPosition = Vector3.zero;
        m_createParent.localScale = Vector3.one;
        // A 60-wide picture gets 10 units per texel, so it is always shown 600 wide.
        m_fPixelSize = m_fShowWidth / texFinish.width;
        GameObject obj = new GameObject("PixelCanvas");
        obj.tag = "Pixel";
        obj.transform.SetParent(m_createParent);
        pRawImage = obj.AddComponent<RawImage>();
        pRawImage.texture = m_texCanvas;
        RectTransform rt = pRawImage.rectTransform;
        rt.anchoredPosition3D = Vector3.zero;
        rt.localScale = Vector3.one;
        rt.sizeDelta = new Vector2(texFinish.width, texFinish.height) * m_fPixelSize;
        obj.AddComponent<BoxCollider>().size = new Vector3(rt.sizeDelta.x, rt.sizeDelta.y, 1f);

        //打开即保存，列表和选择面板能找到进度
        SaveImage();
        PlayerData.Instance.SetUseImageName(pSaveName);
    }

    public float GetTexPixelWidth()
    {
        return m_texCanvas.width;
    }

    public void ScaleCreateParent(float _f)
    {
        // The zoom adds up and is clamped, so from 2.8, adding 0.5 stops at 3.
        m_fScale = Mathf.Clamp(m_fScale + _f, 0.5f, 3f);
        m_createParent.localScale = Vector3.one * m_fScale;
    }

    public void MoveCreateParent(Vector3 _move)
    {
        m_createParent.position += _move;
    }

    /// <summary>
    /// Paints the pixel under a point of CreateParent and saves the progress.
    /// </summary>
    public void SetPixel(Vector3 _pos, Color _color, Vector3 _worldPos)
    {
        // The canvas is centred on its parent, so half its size in texels is added. With 60 texels
        // of size 10, x = -300 gives 0 and x = 295 gives 59.
        int x = Mathf.FloorToInt(_pos.x / m_fPixelSize + m_texCanvas.width * 0.5f);
        int y = Mathf.FloorToInt(_pos.y / m_fPixelSize + m_texCanvas.height * 0.5f);
        // Points off the picture or on transparent texels have no entry, so they are skipped, and
        // so is repainting the same colour; neither causes a save.
        if (!pDicColorItem.ContainsKey(x + "-" + y) || m_texCanvas.GetPixel(x, y) == _color)
        {
            return;
        }
        m_texCanvas.SetPixel(x, y, _color);
        m_texCanvas.Apply();
        SaveImage();
    }

    //保存进度，全部填对时记为完成
    private void SaveImage()
    {
        SaveImageData data = new SaveImageData();
        data.name = pSaveName;
        data.width = m_texCanvas.width;
        data.height = m_texCanvas.height;
        // The whole canvas is saved, transparent texels included, in the row order Init reads
        // back.
        data.SetLstColor(new List<Color>(m_texCanvas.GetPixels()));
        PlayerData.Instance.SetSaveImageData(data);

        bool bIsFinish = true;
        foreach (PixelColorItem item in pDicColorItem.Values)
        {
            // A picture is finished only if every recorded texel equals its goal colour exactly,
            // and one wrong texel clears the mark again.
            if (m_texCanvas.GetPixel(item.x, item.y) != item.finishColor)
            {
                bIsFinish = false;
                break;
            }
        }
        if (bIsFinish)
        {
            PlayerData.Instance.SaveFinishName(pSaveName);
        }
        else
        {
            PlayerData.Instance.RemoveFinishName(pSaveName);
        }
        PlayerData.Instance.Save();
    }

    public void Recycle()
    {
        // The canvas object sits under CreateParent, not under this object, so it is destroyed
        // separately.
        Destroy(pRawImage.gameObject);
        Destroy(gameObject);
    }
}
