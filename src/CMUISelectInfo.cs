using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class CMUISelectInfo : UIElement
{
    private const string PATH = "Image/CM/CMLevelPanel/{0}";
    /// <summary>
    /// Items are created once in OnCreate and reused by every RefreshUI call.
    /// </summary>
    private ScrollRect mScroll;
    private RectTransform mRTContent;
    private GameObject mObjOrigin;
    private int mType;
    private int mSelectId;
    private List<CMSelectItem> mListSelectItem = new List<CMSelectItem>();
    private UIImage mImgLine;
    private UIImage mImgTip;
    /// <summary>
    /// Assigned only in RefreshUI, so RefreshUI must run before OnItemSelect, DisplayDegreeEft's
    /// open callback or RefreshNewOpenDiffcult use it.
    /// </summary>
    private RCPlayerData pd;
    public int pSelectId
    {
        get { return mSelectId; }
    }
    protected override void OnCreate()
    {
        mScroll = transform.FindChild("ScrollView").GetComponent<ScrollRect>();
        mRTContent = mScroll.transform.FindChild("Viewport/Content").GetComponent<RectTransform>();
        mObjOrigin = transform.FindChild("SelectItem").gameObject;
        mObjOrigin.SetActive(false);
        // One item per entry of GlobalInitValue.pLevelRankNeedExp; item i is parented under
        // content child i, so the content needs at least that many children or GetChild throws.
        for (int i = 0, Max = GlobalInitValue.pLevelRankNeedExp.Length; i < Max; i++)
        {
            CMSelectItem item = AddElement<CMSelectItem>(mObjOrigin, "Item" + i);
            item.transform.SetParent(mRTContent.GetChild(i));
            item.transform.localPosition = Vector3.zero;
            item.transform.localRotation = Quaternion.identity;
            item.InitItem(1, i);
            item.OnItemSelect = OnItemSelect;
            item.Show();
            mListSelectItem.Add(item);
        }
        mImgLine = GetElement<UIImage>("Line");
        mImgTip = GetElement<UIImage>("ImgTip");
    }

    public void RefreshUI(int type = 1, bool isHandMode = false)
    {
        pd = RCPlayerData.Instance;
        // Stops a running DisplayAppear so a repeated refresh does not keep revealing items from
        // the earlier call.
        StopAllCoroutines();
        mSelectId = 0;
        mType = type;
        mImgLine.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<CMLevelData>.dataMap[type].pImgDetail)));
        for (int i = 0, Max = mListSelectItem.Count; i < Max; i++)
        {
            mListSelectItem[i].InitItem(mType, i);
            mListSelectItem[i].pIsSelect = i == 0;
            mListSelectItem[i].RefrehsUI();
        }
        // Overrides the item-0 selection above with the newest open difficulty, e.g. a unique
        // level rank of 3 selects item 2.
        OnItemSelect(RefreshNewOpenDiffcult());
        if (isHandMode)
        {
            StartCoroutine(DisplayAppear());
        }
        else
        {
            for (int i = 0, Max = mListSelectItem.Count; i < Max; i++)
            {
                mListSelectItem[i].Show();
            }
        }
    }
    /// <summary>
    /// 出场动画
    /// </summary>
    IEnumerator DisplayAppear()
    {
        for (int i = 0, Max = mListSelectItem.Count; i < Max; i++)
        {
            mListSelectItem[i].Hide();
        }
        // Waits one frame so the hidden state applies before the staggered reveal starts.
        yield return new WaitForEndOfFrame();
        for (int i = 0, Max = mListSelectItem.Count; i < Max; i++)
        {
            mListSelectItem[i].pObjAppearEffect.SetActive(true);
            // Each item appears 0.4 seconds after its effect starts, so item i shows after 0.4 ×
            // (i + 1) seconds.
            yield return new WaitForSeconds(0.4f);
            mListSelectItem[i].Show();
            mListSelectItem[i].DisplayAppear();
        }
    }
    void OnItemSelect(int id)
    {
        for (int i = 0, Max = mListSelectItem.Count; i < Max; i++)
        {
            mListSelectItem[i].pIsSelect = mListSelectItem[i].pId == id;
            mListSelectItem[i].RefrehsUI();
        }
        mImgTip.Hide();
        // The tip appears only when the chosen item is the newest open one and its id is not 4.
        // For id 2 with type 1, the sprite name is "xg_bj_gjtj_0" + 3.
        if (id == RefreshNewOpenDiffcult() && id != 4)
        {
            string resName = mType == 1 ? "xg_bj_gjtj_0" : "xg_bj_sgtj_0";
            mImgTip.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, resName + (id + 1))));
            mImgTip.Show();
        }
        mSelectId = id;
    }
    /// <summary>
    /// 显示等级特效
    /// </summary>
    public void DisplayDegreeEft(int degree)
    {
        // Degree is 1-based and item ids are 0-based, so degree 3 targets item 2.
        int id = degree - 1;
        for (int i = 0, Max = mListSelectItem.Count; i < Max; i++)
        {
            if (mListSelectItem[i].pId == id)
            {
                mListSelectItem[i].DisplayDegreeEft();
                mListSelectItem[i].SetActionOpen((flag) =>
                {
                    // Once the open action finishes, the selection moves to the newest open
                    // difficulty; the callback's flag is ignored.
                    OnItemSelect(RefreshNewOpenDiffcult());
                });
                break;
            }
        }
    }

    private int RefreshNewOpenDiffcult()
    {
        // Converts the 1-based rank from player data into an item index.
        return pd.GetUniqueLevelRank(mType) - 1;
    }
}
