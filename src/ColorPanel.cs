/*
 * Init finds the parts and hides the panel until painting begins; Show then hides the 2D
 * background and the loupe. Colour cards are built from a list, each bound to the shared Click
 * handler. That handler either sets PixelManage's current colour or, for the back button, recycles
 * the picture and returns to the main panel, plus the big-texture panel if the picture was opened
 * from there. The loupe shows the painting canvas texture scaled by the zoom factor and follows
 * the finger. pPixelManage must be set before cards or the loupe are used.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The painting panel: the palette of the picture's colours, the zoom loupe under the finger and the
/// way back to the list the picture was opened from.
/// </summary>
public class ColorPanel : YZDDUIBase
{
    //返回的界面
    public enum BackUI
    {
        Main,
        BigTexture,
    }

    private BackUI m_backUI = BackUI.Main;
    private float m_fZoomScale = 1.0f;

    private GameObject m_backBtnObj;
    private GameObject m_colorPanelBG;
    private ScrollRect m_colorView;
    private Transform m_colorContent;
    private GameObject m_objColorItem;
    //色卡和它的颜色
    private Dictionary<GameObject, Color> m_dicColorItem = new Dictionary<GameObject, Color>();

    //放大镜
    private RectTransform m_zoomRT;
    private RawImage m_zoomImage;

    public PixelManage pPixelManage { get; set; }

    public override void Init()
    {
        base.Init();
        m_backBtnObj = transform.Find("BackBtn").gameObject;
        m_backBtnObj.AddComponent<QQKPUIButton>().OnBindEventClick(Click);
        m_colorPanelBG = transform.Find("ColorPanelBG").gameObject;
        m_colorView = transform.Find("ColorView").GetComponent<ScrollRect>();
        m_colorContent = transform.Find("ColorView/Viewport/Content");
        m_objColorItem = m_colorContent.Find("ColorItem").gameObject;
        m_objColorItem.SetActive(false);
        m_zoomRT = transform.Find("ZoomImage").GetComponent<RectTransform>();
        m_zoomImage = m_zoomRT.Find("Image").GetComponent<RawImage>();
        //开始填色时才显示
        gameObject.SetActive(false);
    }

    public override void Show()
    {
        base.Show();
        m_colorPanelBG.SetActive(false);
        ActiveZoomImage(false);
    }

    //2D时显示背景
    public void ShowColorPanelBG()
    {
        m_colorPanelBG.SetActive(true);
    }

    public void SetBackUI(BackUI _backUI)
    {
        m_backUI = _backUI;
    }

    public void SetImageNum(int _num)
    {
    }

    public void SetZoomScale(float _scale)
    {
        m_fZoomScale = _scale;
    }

    //生成色卡，默认选中第一个颜色
    public void CreateColorItem(List<Color> _lstColor)
    {
        // Old cards are destroyed before the dictionary is cleared, so rebuilding does not leave
        // stale cards clickable.
        foreach (GameObject obj in m_dicColorItem.Keys)
        {
            Destroy(obj);
        }
        m_dicColorItem.Clear();
        for (int i = 0; i < _lstColor.Count; i++)
        {
            GameObject obj = Instantiate(m_objColorItem);
            obj.name = (i + 1).ToString();
            obj.SetActive(true);
            obj.transform.SetParent(m_colorContent, false);
            obj.transform.localScale = Vector3.one;
            obj.GetComponent<Image>().color = _lstColor[i];
            obj.AddComponent<QQKPUIButton>().OnBindEventClick(Click);
            m_dicColorItem.Add(obj, _lstColor[i]);
        }
        if (_lstColor.Count > 0)
        {
            // The first colour becomes the current one; an empty list leaves the previous colour
            // in place.
            pPixelManage.pClickColor = _lstColor[0];
        }
    }

    //按在画布上时色卡列表不拖动
    public void IsReturnDrag(bool _b)
    {
        m_colorView.enabled = !_b;
    }

    public void ActiveZoomImage(bool _b)
    {
        m_zoomRT.gameObject.SetActive(_b);
    }

    //放大镜跟随手指
    public void ZoomImageMove(Vector3 _screenPos)
    {
        ActiveZoomImage(true);
        // The screen position is converted to an offset from the screen centre; a touch at (540,
        // 960) on a 1080x1920 screen, for example, gives (0, 0). This lines up with the finger
        // only when the loupe is anchored at the centre and the canvas maps one unit to one pixel.
        m_zoomRT.anchoredPosition = new Vector2(_screenPos.x - Screen.width * 0.5f, _screenPos.y - Screen.height * 0.5f);
    }

    //放大镜里显示画布，以填色点为中心
    public void CreateZoomObj(Vector3 _pos)
    {
        RawImage canvasImage = pPixelManage.pPixelFillingColor.pRawImage;
        m_zoomImage.texture = canvasImage.texture;
        RectTransform rt = m_zoomImage.rectTransform;
        // The loupe image copies the canvas's size, then is scaled and shifted by the same factor,
        // so the point _pos of the canvas, measured from its anchor, lands on the loupe's origin.
        // For example, scale 2 and _pos (100, -50) give (-200, 100).
        rt.sizeDelta = canvasImage.rectTransform.sizeDelta;
        rt.localScale = Vector3.one * m_fZoomScale;
        rt.anchoredPosition = new Vector2(-_pos.x, -_pos.y) * m_fZoomScale;
    }

    private void Click(GameObject _obj)
    {
        // Colour cards are checked first; any object that is neither in the dictionary nor the
        // back button is ignored.
        if (m_dicColorItem.ContainsKey(_obj))
        {
            pPixelManage.pClickColor = m_dicColorItem[_obj];
        }
        else if (_obj == m_backBtnObj)
        {
            pPixelManage.Recycle();
            Hide();
            YZDDUIManage.Instance.GetPanel("MainPanel").Show();
            // The main panel is always shown; the big-texture panel is shown on top when the
            // picture was opened from it.
            if (m_backUI == BackUI.BigTexture)
            {
                YZDDUIManage.Instance.GetPanel("BigTexturePanel").Show();
            }
        }
    }
}
