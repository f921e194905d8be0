using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Panel listing the pieces of one composite picture in two columns, with the composite shown
/// behind.
/// </summary>
public class BigTexturePanel : YZDDUIBase {
    #region 变量
    //返回按钮
    private QQKPUIButton m_backBtn;

    //所有元素的父亲
    private RectTransform m_contentRT;

    //细胞数组
    private int[] m_iAryItem;
    //用于计算行
    private int m_iLineID = 0;
    //细胞的间隔
    private float m_fInterval = 18.0f;
    //大小图片的宽度
    private float m_fImageWidth = 340.0f;
    //大小图片的高度
    private float m_fImageHigh = 292.0f;

    //一行高度
    private float m_fContentHeight = 292.0f;
    //细胞
    private GameObject m_objImage;

    private Texture2D m_texGrayImageL = null;
    private Texture2D m_texGrayImageR = null;
    private Texture2D m_texFinishImageL = null;
    private Texture2D m_texFinishImageR = null;
    //生成的Item
    private List<GameObject> m_lstItemObj;

    //生成的图像内容
    private Dictionary<int, RawImage> m_dicImage;
    private Dictionary<int, RawImage> m_dicItemImage = new Dictionary<int, RawImage>();
    //显示大小背景的image
    private Dictionary<int, MainParentImageData> m_dicParentImage;
    //完成标记
    private Dictionary<int, GameObject> m_dicFinishObj;
    //钻石标记
    private Dictionary<int, GameObject> m_dicDiamondObj;

    //当前点击的Num
    private int m_iCurUseNum = 0;

    private bool m_bIsNeedRefresh = false;

    //大图的父节点
    private Transform m_imageBGParent;
    private QQKPUIButton m_imageBGBtn;
    //大图背景
    private RawImage m_imageParent;
    private string m_strImageParentName;
    //大图是否完成
    private bool m_bIsClickFinish;
    #endregion

    #region base
    public override void Init()
    {
        base.Init();

        m_texGrayImageL = Resources.Load<Texture2D>("2D/MainPanel/01");
        m_texGrayImageR = Resources.Load<Texture2D>("2D/MainPanel/02");
        m_texFinishImageL = Resources.Load<Texture2D>("2D/MainPanel/03");
        m_texFinishImageR = Resources.Load<Texture2D>("2D/MainPanel/04");

        m_backBtn = transform.Find("BackBtn").gameObject.AddComponent<QQKPUIButton>();
        m_backBtn.OnBindEventDown(Click);

        m_contentRT = transform.Find("View/Viewport/Content").GetComponent<RectTransform>();
        m_objImage = m_contentRT.transform.Find("Image").gameObject;
        m_objImage.SetActive(false);

        m_lstItemObj = new List<GameObject>();
        m_dicImage = new Dictionary<int, RawImage>();
        m_dicParentImage = new Dictionary<int, MainParentImageData>();
        m_dicFinishObj = new Dictionary<int, GameObject>();
        m_dicDiamondObj = new Dictionary<int, GameObject>();

        m_imageBGParent = transform.Find("ImageBGParent");
        m_imageBGBtn = m_imageBGParent.GetComponent<QQKPUIButton>();
        m_imageBGBtn.OnBindEventDown(Click);

        m_bIsNeedRefresh = false;
    }

    //设置细胞信息
    public void SetAryItem(BigTexData _data, List<int> _lstPayItem)
    {
        List<int> lst = new List<int>();
        for (int i=0; i< _data.lstBigTexItemData.Count; i++)
        {
            lst.Add(int.Parse(_data.lstBigTexItemData[i].itemName));
        }
        m_iAryItem = lst.ToArray();

        m_bIsNeedRefresh = false;
        m_iLineID = 0;
        CreateItem(_lstPayItem);

        Vector2 v = m_contentRT.sizeDelta;
        int iEndHigh = m_iLineID;
        // An extra row of height is added once there are more than two items, plus a fixed 550
        // margin.
        if ((m_iAryItem.Length - 2) > 0)
        {
            iEndHigh++;
        }
        v.y = iEndHigh * m_fContentHeight + 550.0f;
        m_contentRT.sizeDelta = v;

        //生成大图
        CreateImageParent(_data.imageName, m_imageBGParent);
        for (int i = 0; i < _data.lstBigTexItemData.Count; i++)
        {
            CreateImageItem(_data.lstBigTexItemData[i], m_imageBGParent);
        }
    }

    /// <summary>
    /// 创建大背景
    /// </summary>
    public void CreateImageParent(string _imageName, Transform _trans)
    {
        // The name must be numeric because GetParentImage parses it.
        GameObject NewGameObject = new GameObject(_imageName);
        NewGameObject.transform.SetParent(_trans);
        RawImage newImage = NewGameObject.AddComponent<RawImage>();
        newImage.texture = GetParentImage(_imageName);

        RectTransform rectTransform = NewGameObject.GetComponent<RectTransform>();
        rectTransform.anchoredPosition3D = new Vector3(0, 0, 0);
        rectTransform.transform.localScale = Vector3.one;

        newImage.SetNativeSize();

        m_imageParent = newImage;
        m_strImageParentName = _imageName;
    }

    //创建小图片
    private void CreateImageItem(BigTexItemData _itemData, Transform _trans)
    {
        GameObject NewGameObject = new GameObject(_itemData.itemName);
        NewGameObject.transform.SetParent(_trans);
        RawImage newImage = NewGameObject.AddComponent<RawImage>();
        // Unpainted texture is number+2 while saved progress is keyed by number+1, e.g. item 4
        // loads "6" and looks up save "5".
        int iImage = int.Parse(_itemData.itemName) + 2;
        newImage.texture = ResourcesManage.Instance.LoadTexture("2D/Textures/", iImage.ToString());

        RectTransform rectTransform = NewGameObject.GetComponent<RectTransform>();
        rectTransform.anchoredPosition3D = _itemData.GetPos();
        rectTransform.transform.localScale = Vector3.one;

        newImage.SetNativeSize();

        iImage = int.Parse(_itemData.itemName) + 1;
        SaveImageData saveImageData = PlayerData.Instance.GetSaveImageData(iImage.ToString());
        if (saveImageData != null)
        {
            // Saved pixels are laid over a texture of the original size, so the saved colour count
            // must match width*height.
            Texture2D tex2D = new Texture2D(Mathf.FloorToInt(newImage.texture.width), Mathf.FloorToInt(newImage.texture.height));
            tex2D.filterMode = FilterMode.Point;
            List<Color> lstColor = saveImageData.GetLstColor();
            tex2D.SetPixels(lstColor.ToArray());
            tex2D.Apply();
            newImage.texture = tex2D;
        }
        // Keyed by number+1, the same key RefreshImage uses.
        m_dicItemImage.Add(iImage, newImage);

    }

    /// <summary>
    /// 创建item
    /// </summary>
    private void CreateItem(List<int> _lstPayItem)
    {
        for (int i=0; i< m_iAryItem.Length; i++)
        {
            GameObject newObj = Instantiate(m_objImage);
            RawImage image = newObj.GetComponent<RawImage>();
            MainParentImageData newData = new MainParentImageData();
            newData.m_rawImage = image;
            if (PlayerData.Instance.lstFinishName.Contains((m_iAryItem[i] + 1).ToString()))
            {
                // Even indices use the left frame and odd ones the right, matching the two
                // columns.
                if (i % 2 == 0)
                {
                    newData.m_texFinishImage = m_texFinishImageL;
                    newData.m_texGrayImage = m_texGrayImageL;
                    image.texture = m_texFinishImageL;
                }
                else
                {
                    newData.m_texFinishImage = m_texFinishImageR;
                    newData.m_texGrayImage = m_texGrayImageR;
                    image.texture = m_texFinishImageR;
                }
            }
            else
            {
                if (i % 2 == 0)
                {
                    newData.m_texFinishImage = m_texFinishImageL;
                    newData.m_texGrayImage = m_texGrayImageL;
                    image.texture = m_texGrayImageL;
                }
                else
                {
                    newData.m_texFinishImage = m_texFinishImageR;
                    newData.m_texGrayImage = m_texGrayImageR;
                    image.texture = m_texGrayImageR;
                }
            }
            
            // Each item number must be unique or Add throws.
            m_dicParentImage.Add(m_iAryItem[i], newData);
            

            newObj.name = m_iAryItem[i].ToString();
            newObj.SetActive(true);
            newObj.transform.SetParent(m_contentRT.transform);
            newObj.transform.localScale = Vector3.one;

            //判断创建的点所在的行
            if ((i % 2 == 0) && (i != 0))
            {
                ++m_iLineID;
            }

            // Column x is 18 for the left column and 18+340+5 = 363 for the right.
            float fx = m_fInterval + ((i % 2) * m_fImageWidth + (i % 2) * 5);
            // Each row moves down 292 less one unit per row, e.g. row 2 sits at -582.
            float fy = m_iLineID * -m_fImageHigh + m_iLineID;
            newObj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(fx, fy, 0);

            //finish标记
            GameObject finishImage = newObj.transform.Find("ImageFinish").gameObject;
            if (PlayerData.Instance.lstFinishName.Contains((m_iAryItem[i] + 1).ToString()))
            {
                finishImage.SetActive(true);
            }
            else
            {
                finishImage.SetActive(false);
            }
            m_dicFinishObj.Add(m_iAryItem[i], finishImage);

            //钻石标记
            GameObject diamondObj = newObj.transform.Find("ImageDiamond").gameObject;
            diamondObj.SetActive(false);
            // The diamond shows only while no full purchase is recorded; only pieces that show it
            // are kept, and ClickItem uses that to ask for payment.
            if ((PlayerData.Instance.pPayFinish == 0) && (_lstPayItem.Contains(m_iAryItem[i])))
            {
                diamondObj.SetActive(true);
                m_dicDiamondObj.Add(m_iAryItem[i], diamondObj);
            }

            //生成的细胞
            GameObject imageObj = newObj.transform.Find("Image").gameObject;
            imageObj.SetActive(true);

            imageObj.name = "Image";
            imageObj.transform.SetParent(newObj.transform);
            imageObj.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            imageObj.transform.localScale = Vector3.one;
            RawImage itemImage = imageObj.GetComponent<RawImage>();
            int itemNum = m_iAryItem[i] + 1;
            SaveImageData imageData = PlayerData.Instance.GetSaveImageData(itemNum.ToString());
            if (imageData == null)
            {
                itemNum = m_iAryItem[i] + 2;
                itemImage.texture = ResourcesManage.Instance.LoadTexture("2D/Textures/", itemNum.ToString());
            }
            else
            {
                Texture2D tex2D = new Texture2D(Mathf.FloorToInt(imageData.width), Mathf.FloorToInt(imageData.height));
                tex2D.filterMode = FilterMode.Point;
                List<Color> lstColor = imageData.GetLstColor();
                tex2D.SetPixels(lstColor.ToArray());
                tex2D.Apply();
                itemImage.texture = tex2D;
            }

            BigTextureItem pItemScript = newObj.AddComponent<BigTextureItem>();
            pItemScript.pNum = m_iAryItem[i];
            pItemScript.SetBigTexturePanel(this);
            m_dicImage.Add(m_iAryItem[i], itemImage);
            m_lstItemObj.Add(newObj);
        }
    }
    public override void Show()
    {
        base.Show();
        if (m_bIsNeedRefresh)
        {
            RefreshImage(m_iCurUseNum);
            m_bIsNeedRefresh = false;
        }
    }

    public override void Hide()
    {
        base.Hide();
        // Marks that the piece just painted needs redrawing when the panel comes back.
        m_bIsNeedRefresh = true;
    }

    //清除
    public void Recycle()
    {
        for (int i = 0; i < m_lstItemObj.Count; i++)
        {
            Destroy(m_lstItemObj[i]);
        }
        m_lstItemObj.Clear();
        foreach (Transform child in m_imageBGParent)
        {
            Destroy(child.gameObject);
        }
        m_dicImage.Clear();
        m_dicItemImage.Clear();
        m_dicParentImage.Clear();
        m_dicFinishObj.Clear();
        m_dicDiamondObj.Clear();
    }
    #endregion

    void Update () {
	
	}

    //点击Item
    public void ClickItem(BigTextureItem _item)
    {
        ColorPanel colorPanel = (ColorPanel)YZDDUIManage.Instance.GetPanel("ColorPanel");
        colorPanel.SetBackUI(ColorPanel.BackUI.BigTexture);
        this.m_iCurUseNum = _item.pNum;
        string strNum = (m_iCurUseNum + 1).ToString();
        // Order matters: a locked piece asks for payment first, a piece already started offers a
        // choice, and otherwise painting begins straight away.
        if (m_dicDiamondObj.ContainsKey(m_iCurUseNum))
        {
            PayPanel payPanel = (PayPanel)YZDDUIManage.Instance.GetPanel("PayPanel");
            payPanel.Show();
        }
        else if (PlayerData.Instance.lstUseImageName.Contains(strNum))
        {
            SelectPanel selectPanel = (SelectPanel)YZDDUIManage.Instance.GetPanel("SelectPanel");
            selectPanel.SetNum(this.m_iCurUseNum);
            selectPanel.SetImageData(m_dicImage[this.m_iCurUseNum].texture);
            selectPanel.Show();
        }
        else
        {
            MainPanel mainPanel = (MainPanel)YZDDUIManage.Instance.GetPanel("MainPanel");
            mainPanel.Hide();
            Hide();
            PixelManage.Instance.Create2D(m_iCurUseNum, true);
        }
    }

    private void Click(GameObject _obj)
    {
        if (m_backBtn.gameObject == _obj)
        {
            Recycle();
            Hide();
        }
        else if ((m_imageBGBtn.gameObject == _obj) && (m_bIsClickFinish))
        {
            Debug.LogError("分享用");
        }
    }

    //刷新图片
    private void RefreshImage(int _itemNum)
    {
        if (!m_dicImage.ContainsKey(_itemNum))
        {
            return;
        }

        // Progress is saved under number+1 while the panel is keyed by the bare number.
        int iNum = _itemNum + 1;
        SaveImageData saveImageData = PlayerData.Instance.GetSaveImageData(iNum.ToString());

        RawImage refreshImage = m_dicImage[_itemNum];
        // A piece left with no saved progress keeps its picture.
        if (refreshImage.texture == null || saveImageData == null)
        {
            return;
        }
        Texture2D tex2D = new Texture2D(Mathf.FloorToInt(refreshImage.texture.width), Mathf.FloorToInt(refreshImage.texture.height));
        tex2D.filterMode = FilterMode.Point;
        List<Color> lstColor = saveImageData.GetLstColor();
        tex2D.SetPixels(lstColor.ToArray());
        tex2D.Apply();

        refreshImage.texture = tex2D;

        //刷新显示小背景
        if (m_dicItemImage.ContainsKey(iNum))
        {
            m_dicItemImage[iNum].texture = tex2D;
        }
        //刷新显示大背景和完成标志
        m_imageParent.texture = GetParentImage(m_strImageParentName);
        // Finished pieces are kept under number+1, as in CheckBigTexFinish.
        if (PlayerData.Instance.lstFinishName.Contains(iNum.ToString()))
        {

            m_dicParentImage[m_iCurUseNum].m_rawImage.texture = m_dicParentImage[m_iCurUseNum].m_texFinishImage;
            m_dicFinishObj[m_iCurUseNum].SetActive(true);
        }
        else
        {
            m_dicParentImage[m_iCurUseNum].m_rawImage.texture = m_dicParentImage[m_iCurUseNum].m_texGrayImage;
            m_dicFinishObj[m_iCurUseNum].SetActive(false);
        }
    }

    //获取父的背景图片
    private Texture2D GetParentImage(string _name)
    {
        // Loads name+1 when every piece is finished and name+2 otherwise, and also sets whether
        // the composite reacts to clicks.
        int iParentImage = int.Parse(_name);
        if (CheckBigTexFinish(int.Parse(_name)))
        {
            iParentImage = iParentImage + 1;
            m_bIsClickFinish = true;
        }
        else
        {
            iParentImage = iParentImage + 2;
            m_bIsClickFinish = false;
        }

        return ResourcesManage.Instance.LoadTexture("2D/TexturesBig/", iParentImage.ToString());
    }

    //检测大图完成不
    private bool CheckBigTexFinish(int _id)
    {
        int iCount = 0;
        BigTexData bigTexData = JsonLoad.Instance.pDicBigTexData[_id.ToString()];
        foreach (BigTexItemData itemData in bigTexData.lstBigTexItemData)
        {
            int iTexID = int.Parse(itemData.itemName) + 1;
            if (PlayerData.Instance.lstFinishName.Contains(iTexID.ToString()))
            {
                iCount++;
            }
        }

        // The composite counts as complete once every piece's number+1 is in the finished list.
        if (iCount >= bigTexData.lstBigTexItemData.Count)
        {
            return true;
        }

        return false;
    }

    //开启，点击后执行
    public void Open()
    {
        foreach (GameObject item in m_dicDiamondObj.Values)
        {
            item.SetActive(false);
        }
        m_dicDiamondObj.Clear();
    }
}
