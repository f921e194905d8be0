/*
 * Rebuilds three scroll lists from cloned template items each time the panel is shown. They list
 * the composite pictures from JsonLoad, the 3D models, and the saved pictures drawn from their
 * stored pixel colours. Every clone goes into m_lstItemObj so Recycle can destroy it and clear the
 * lookups before the next build. Clicking a picture opens BigTexturePanel with the pieces to
 * charge for, clicking a model hides this panel and builds the model in 3D, and saved items reach
 * SelectPanel through ClickCollectItem. Open hides the diamond marks after payment.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The colouring game's main list: the composite pictures (all but the first few are paid, marked with
/// a diamond while unpaid), the 3D models and the pieces already started (collected).
/// </summary>
public class MainPanel : YZDDUIBase
{
    //免费的大图数量，其余的需付费
    private int m_iFreeCount = 1;

    private Transform m_bigTexContent;
    private Transform m_modelContent;
    private Transform m_collectContent;

    private List<GameObject> m_lstItemObj = new List<GameObject>();
    private Dictionary<GameObject, BigTexData> m_dicBigTex = new Dictionary<GameObject, BigTexData>();
    //付费大图
    private List<GameObject> m_lstPayObj = new List<GameObject>();
    //钻石标记
    private List<GameObject> m_lstDiamondObj = new List<GameObject>();
    private Dictionary<GameObject, int> m_dicModel = new Dictionary<GameObject, int>();

    public override void Init()
    {
        base.Init();
        m_bigTexContent = transform.Find("View/Viewport/Content");
        m_modelContent = transform.Find("ModelView/Viewport/Content");
        m_collectContent = transform.Find("CollectView/Viewport/Content");
        // The templates stay hidden, and CreateItem clones them and activates the copies.
        m_bigTexContent.Find("Image").gameObject.SetActive(false);
        m_modelContent.Find("Image").gameObject.SetActive(false);
        m_collectContent.Find("Image").gameObject.SetActive(false);
    }

    //每次显示时按存档重新生成列表
    public override void Show()
    {
        base.Show();
        Recycle();

        foreach (BigTexData data in JsonLoad.Instance.pDicBigTexData.Values)
        {
            // The thumbnail is TexturesBig texture imageName+2, so image "5" shows texture 7.
            int iImage = int.Parse(data.imageName) + 2;
            GameObject obj = CreateItem(m_bigTexContent, data.imageName, ResourcesManage.Instance.LoadTexture("2D/TexturesBig/", iImage.ToString()));
            GameObject diamondObj = obj.transform.Find("ImageDiamond").gameObject;
            diamondObj.SetActive(false);
            // Count is the number of pictures already added, so with m_iFreeCount 1 only the first
            // picture in the dictionary's order is free.
            if (m_dicBigTex.Count >= m_iFreeCount)
            {
                m_lstPayObj.Add(obj);
                // The picture joins the paid list whatever pPayFinish is, and only the diamond
                // depends on it.
                if (PlayerData.Instance.pPayFinish == 0)
                {
                    diamondObj.SetActive(true);
                    m_lstDiamondObj.Add(diamondObj);
                }
            }
            m_dicBigTex.Add(obj, data);
        }

        foreach (Model3DData data in JsonLoad.Instance.pDicModel3DData.Values)
        {
            // Model names are numbers, and the parsed number is what Create3D receives on click.
            m_dicModel.Add(CreateItem(m_modelContent, data.name, null), int.Parse(data.name));
        }

        foreach (string strName in PlayerData.Instance.lstUseImageName)
        {
            SaveImageData saveData = PlayerData.Instance.GetSaveImageData(strName);
            // Width and height are stored as floats and floored back to pixels, and SetPixels
            // needs width×height colours in row order.
            Texture2D tex2D = new Texture2D(Mathf.FloorToInt(saveData.width), Mathf.FloorToInt(saveData.height));
            tex2D.filterMode = FilterMode.Point;
            tex2D.SetPixels(saveData.GetLstColor().ToArray());
            tex2D.Apply();
            GameObject obj = CreateItem(m_collectContent, strName, tex2D);
            CollectImageItem item = obj.AddComponent<CollectImageItem>();
            // Saves are kept under the piece number+1.
            item.pNum = int.Parse(strName) - 1;
            item.SetMainPanel(this);
        }
    }

    private GameObject CreateItem(Transform _content, string _name, Texture _tex)
    {
        GameObject obj = Instantiate(_content.Find("Image").gameObject);
        obj.name = _name;
        obj.SetActive(true);
        obj.transform.SetParent(_content, false);
        obj.transform.localScale = Vector3.one;
        obj.GetComponent<RawImage>().texture = _tex;
        // Saved items get no QQKPUIButton, so Click never receives them.
        if (_content != m_collectContent)
        {
            obj.AddComponent<QQKPUIButton>().OnBindEventClick(Click);
        }
        m_lstItemObj.Add(obj);
        return obj;
    }

    private void Recycle()
    {
        for (int i = 0; i < m_lstItemObj.Count; i++)
        {
            Destroy(m_lstItemObj[i]);
        }
        m_lstItemObj.Clear();
        m_dicBigTex.Clear();
        m_lstPayObj.Clear();
        m_lstDiamondObj.Clear();
        m_dicModel.Clear();
    }

    private void Click(GameObject _obj)
    {
        if (m_dicBigTex.ContainsKey(_obj))
        {
            //付费大图的小图都要付费
            BigTexData data = m_dicBigTex[_obj];
            List<int> lstPayItem = new List<int>();
            // For a paid picture, every piece's itemName is added as a number, and a free picture
            // passes an empty list.
            if (m_lstPayObj.Contains(_obj))
            {
                foreach (BigTexItemData itemData in data.lstBigTexItemData)
                {
                    lstPayItem.Add(int.Parse(itemData.itemName));
                }
            }
            BigTexturePanel panel = (BigTexturePanel)YZDDUIManage.Instance.GetPanel("BigTexturePanel");
            panel.SetAryItem(data, lstPayItem);
            panel.Show();
        }
        else if (m_dicModel.ContainsKey(_obj))
        {
            ColorPanel colorPanel = (ColorPanel)YZDDUIManage.Instance.GetPanel("ColorPanel");
            // The colour panel is told to return to the main list before this panel hides and the
            // model is built.
            colorPanel.SetBackUI(ColorPanel.BackUI.Main);
            Hide();
            PixelManage.Instance.Create3D(m_dicModel[_obj]);
        }
    }

    //点击收集的图片：选择继续或重新开始
    public void ClickCollectItem(CollectImageItem _item)
    {
        ColorPanel colorPanel = (ColorPanel)YZDDUIManage.Instance.GetPanel("ColorPanel");
        colorPanel.SetBackUI(ColorPanel.BackUI.Main);
        SelectPanel selectPanel = (SelectPanel)YZDDUIManage.Instance.GetPanel("SelectPanel");
        selectPanel.SetNum(_item.pNum);
        selectPanel.SetImageData(_item.GetComponent<RawImage>().texture);
        selectPanel.Show();
    }

    //付费成功后去掉钻石
    public void Open()
    {
        foreach (GameObject obj in m_lstDiamondObj)
        {
            obj.SetActive(false);
        }
        // After clearing, a later Open does nothing until Show rebuilds the marks.
        m_lstDiamondObj.Clear();
    }
}
