/*
 * Builds the ranking board, the rank profile editor, the settings and about pages and a shop entry
 * on top of the UIElement framework. When CMUIRank is shown it pulls the top list and the player's
 * rank from RCPlayerData, fills pre-built CMRankItem rows and the CMUIRankInfo summary, and opens
 * CMRankEditorPanel if the player has not finished a first profile edit. The editor builds one
 * CMHeadItem per CMRankEditorData entry and keeps the chosen head as the mIsClick flag on those
 * items; confirming writes the first flagged head and the typed name back to RCPlayerData, then
 * fires a one-shot save callback that redraws the board. The settings panel flips music and sound
 * flags in RCPlayerData and swaps each toggle's child visuals, while CMShopItem lays out one shop
 * entry from CMShopData and SystemCaller switches.
 */
using MELRATECFramework.UIElements;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// ------------------------------------
// 描述：头像节点信息
// ------------------------------------
public class CMHeadItem : UIElement
{
    /// <summary>
    /// Sprite path pattern where {0} takes a sprite name, so a background named "a" resolves to
    /// Image/CM/CMRankPanel/a.
    /// </summary>
    private const string PATH = "Image/CM/CMRankPanel/{0}";

    /// <summary>
    /// 头像背景图片
    /// </summary>
    private UIImage mImgBG;

    /// <summary>
    /// 选择按钮
    /// </summary>
    private QQKPUIButton mBtnSelect;

    /// <summary>
    /// 选择头像回调
    /// </summary>
    public VoidDelegate OnItemSelect;

    /// <summary>
    /// 玩家数据
    /// </summary>
    private RCPlayerData pd;

    /// <summary>
    /// 记录ID
    /// </summary>
    private int mId;

    /// <summary>
    /// 头像图片名字
    /// </summary>
    private string mHeadName;

    /// <summary>
    /// 是否被点击选择过
    /// </summary>
    private bool mIsClick;

    /// <summary>
    /// Signature of OnItemSelect; the argument is the CMRankEditorData key the item was built with.
    /// </summary>
    public delegate void VoidDelegate(int id);

    /// <summary>
    /// 头像图片名字
    /// </summary>
    public string pHeadName
    {
        // Null until InitItem finds its id in the config; the editors compare it with the saved
        // head name to decide which item is current.
        get { return mHeadName; }
    }

    /// <summary>
    /// 是否被选择过
    /// </summary>
    public bool pIsClick
    {
        // True for the item currently marked as chosen; the editors' confirm step reads the first
        // item in list order with this set.
        get { return mIsClick; }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void OnCreate()
    {
        // The empty path binds the element's own root image, which carries the background sprite.
        mImgBG = GetElement<UIImage>(string.Empty);
        mBtnSelect = GetElement<QQKPUIButton>("BtnSelect");
        mBtnSelect.OnBindEventClick(ButtonClick);
    }

    /// <summary>
    /// 初始化节点
    /// </summary>
    /// <param name="id"></param>
    public void InitItem(int id)
    {
        mId = id;
        // An id missing from the config returns here, leaving the background sprite, head name and
        // click flag untouched.
        if (!ConfigDataT<CMRankEditorData>.dataMap.ContainsKey(mId))
        {
            return;
        }
        // A new item starts with the plain background sprite; ResetIsCurHead later switches
        // unchosen items to the suffixed variant.
        mImgBG.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<CMRankEditorData>.dataMap[mId].pImgBG)));
        mHeadName = ConfigDataT<CMRankEditorData>.dataMap[mId].pImgHead;
        // A freshly initialised item counts as not chosen until an editor marks it.
        mIsClick = false;
    }

    /// <summary>
    /// 点击回调
    /// </summary>
    /// <param name="go"></param>
    private void ButtonClick(GameObject go)
    {
        // Only the select button reacts, and nothing is forwarded when no listener is attached.
        if (go == mBtnSelect.gameObject)
        {
            if (OnItemSelect != null)
            {
                // Clicking the item that is already current does nothing, so the editor's unlock
                // check and redraw only run for a different head.
                if (mIsClick)
                {
                    return;
                }
                OnItemSelect(mId);
            }
        }
    }

    /// <summary>
    /// 是否被点击
    /// </summary>
    /// <param name="isClick"></param>
    public void ResetIsCurHead(bool isClick)
    {
        mIsClick = isClick;
        // The chosen item shows the plain background sprite and every other item shows the same
        // name with an "_s" suffix, e.g. background "a" gives "a" when chosen and "a_s" otherwise.
        if (mIsClick)
        {
            // The config indexer throws KeyNotFoundException if InitItem was given an id absent
            // from CMRankEditorData.
            mImgBG.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<CMRankEditorData>.dataMap[mId].pImgBG)));
        }
        else
        {
            mImgBG.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<CMRankEditorData>.dataMap[mId].pImgBG + "_s")));
        }
    }
}

/// <summary>
/// 排行榜信息编辑
/// </summary>
public class CMRankEditorPanel : UIBoxBase
{
    /// <summary>
    /// 关闭按钮
    /// </summary>
    private QQKPUIButton mBtnClose;

    /// <summary>
    /// 确定按钮
    /// </summary>
    private QQKPUIButton mBtnSure;

    /// <summary>
    /// 玩家数据
    /// </summary>
    private RCPlayerData pd;

    /// <summary>
    /// 原始节点
    /// </summary>
    private GameObject mObjOrigin;

    /// <summary>
    /// 玩家名字
    /// </summary>
    private InputField mInputName;

    /// <summary>
    /// 头像信息列表
    /// </summary>
    private List<CMHeadItem> mListHeadItem = new List<CMHeadItem>();  

    /// <summary>
    /// 保存排行榜信息
    /// </summary>
    private System.Action<bool> mSaveAction;

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void OnCreate()
    {
        // Both buttons route to OnButtonClick, which tells them apart by their GameObject.
        mBtnClose = GetElement<QQKPUIButton>("Content/CloseContent/BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);
        mBtnSure = GetElement<QQKPUIButton>("BtnSure");
        mBtnSure.OnBindEventClick(OnButtonClick);
        // The template row is hidden and each head item is added from it and shown on its own, so
        // the template itself never appears in the list.
        mObjOrigin = transform.FindChild("Content/ScrollView/Viewport/Content/Item").gameObject;
        mObjOrigin.SetActive(false);
        CMHeadItem item;
        // Keys are copied into a list so items follow the dictionary's enumeration order; the
        // first item built here is the default head on first edit, and "item"+i only names the
        // objects.
        List<int> list = new List<int>(ConfigDataT<CMRankEditorData>.dataMap.Keys);
        for (int i = 0, max = list.Count; i < max; ++i)
        {
            item = AddElement<CMHeadItem>(mObjOrigin, "item" + i);
            item.InitItem(list[i]);
            // Every item reports clicks to this panel's OnItemSelect, which applies the unlock
            // check before changing the current head.
            item.OnItemSelect = OnItemSelect;
            item.Show();
            mListHeadItem.Add(item);
        }
        mInputName = transform.FindChild("InputName").GetComponent<InputField>();
    }

    /// <summary>
    /// 显示
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();
        // pd is only assigned here, so OnItemSelect and the confirm step depend on the panel
        // having been shown first.
        pd = RCPlayerData.Instance;
        // The close button's parent is shown by default and hidden only in the first-edit branch
        // below.
        mBtnClose.transform.parent.gameObject.SetActive(true);
        mInputName.text = pd.pRankName;
        // First edit: the close container is hidden so the panel can only be left through confirm,
        // the first-edit flag is set and saved at once, and the first config head becomes the
        // saved head even before confirming.
        if (!pd.pIsFirstRankEditor)
        {
            mBtnClose.transform.parent.gameObject.SetActive(false);
            pd.pIsFirstRankEditor = true;
            // Called with the empty default name; item 0 is then marked current explicitly,
            // whatever this call set.
            ResetHeadImg();
            mListHeadItem[0].ResetIsCurHead(true);
            pd.pRankHead = mListHeadItem[0].pHeadName;
            pd.Save();
        }
        else
        {
            // Later edits mark whichever items have a head name equal to the saved head.
            ResetHeadImg(pd.pRankHead);
        }      
    }

    /// <summary>
    /// 重置头像节点
    /// </summary>
    /// <param name="headName"></param>
    private void ResetHeadImg(string headName = "")
    {
        // Marks exactly the items whose head name equals headName as current and all others as
        // not; if two config entries share a head name both are marked, and confirming takes the
        // first in list order.
        for (int i = 0, max = mListHeadItem.Count; i < max; ++i)
        {
            if (mListHeadItem[i].pHeadName.Equals(headName))
            {
                mListHeadItem[i].ResetIsCurHead(true);
            }
            else
            {
                mListHeadItem[i].ResetIsCurHead(false);
            }
        }
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    protected override void OnHide()
    {
        base.OnHide();
    }

    /// <summary>
    /// 按钮点击回调
    /// </summary>
    /// <param name="go"></param>
    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnClose.gameObject)
        {
            Hide();
        }
        else if(go == mBtnSure.gameObject)
        {
            // A name containing a sensitive word shows a tip and returns before anything is saved,
            // so the panel stays open.
            if (SingletonNoMono<RCUILogic>.Instance.SensityWords(mInputName.text))
            {
                QQKPUIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "包含敏感词汇，请重新输入");
                return;
            }
            string name = string.Empty;
            // Takes the first chosen item's head; if no item is marked, an empty head name is
            // saved.
            for (int i = 0, max = mListHeadItem.Count; i < max; ++i)
            {
                if (mListHeadItem[i].pIsClick)
                {
                    name = mListHeadItem[i].pHeadName;
                    break;
                }
            }
            pd.pRankHead = name;
            pd.pRankName = mInputName.text;
            pd.Save();
            // The profile is already saved when the callback runs, so it sees the new name and
            // head.
            Hide();
            if (mSaveAction != null)
            {
                // The callback is cleared after one call, so each SetSaveAction fires at most
                // once; leaving through the close button never fires it and keeps it for a later
                // confirm.
                mSaveAction(true);
                mSaveAction = null;
            }
        }
    }

    /// <summary>
    /// 选中头像回调
    /// </summary>
    /// <param name="id"></param>
    private void OnItemSelect(int id)
    {
        // Ids come from the items themselves, so this check only fails for an item whose own
        // InitItem returned early.
        if (!ConfigDataT<CMRankEditorData>.dataMap.ContainsKey(id))
        {
            Debug.LogError("不存在该id=" + id);
            return;
        }
        // A head tied to a role the player has not unlocked shows a purchase tip and leaves the
        // current choice unchanged.
        if (!pd.GetRoleUnlock(ConfigDataT<CMRankEditorData>.dataMap[id].pRoleId))
        {
            QQKPUIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "请先购买该角色");
            return;
        }
        // Selection goes by head name and only changes which items look chosen; nothing is saved
        // until confirm.
        ResetHeadImg(ConfigDataT<CMRankEditorData>.dataMap[id].pImgHead);
    }

    /// <summary>
    /// 设置保存回调
    /// </summary>
    /// <param name="action"></param>
    public void SetSaveAction(System.Action<bool> action)
    {
        // Replaces any earlier callback; only the latest one is called on confirm.
        mSaveAction = action;
    }

    /// <summary>
    /// 销毁回调
    /// </summary>
    public void OnDestroy()
    {
        // Destroys the head item GameObjects and empties the list, so the list never keeps
        // references to destroyed items.
        for (int i = 0, max = mListHeadItem.Count; i < max; ++i)
        {
            Destroy(mListHeadItem[i].gameObject);
        }
        mListHeadItem.Clear();
    }
}

/// <summary>
/// Fills one ranking row: the rank number or a medal for the top three, the score, and either the
/// player's own name, head and title or a config name with a random head and title.
/// </summary>
public class CMRankItem : UIElement
{
    /// <summary>
    /// Format pattern for ranking sprites; {0} takes a sprite name such as "ph_jp_01".
    /// </summary>
    private const string PATH = "Image/CM/CMRankPanel/{0}";
    private const string TASKPATH = "Image/CM/CMTaskPanel/{0}";
    /// <summary>
    /// 排行文字
    /// </summary>
    private UIText mTxtNO;

    /// <summary>
    /// 排行榜名字
    /// </summary>
    private UIText mTxtName;

    /// <summary>
    /// 排行榜分数
    /// </summary>
    private UIText mTxtScore;

    /// <summary>
    /// 头像
    /// </summary>
    private UIImage mImgHead;

    /// <summary>
    /// 前三名图
    /// </summary>
    private UIImage mImgNO;

    /// <summary>
    /// 称号
    /// </summary>
    private UIImage mImgTitle;

    /// <summary>
    /// Rows are created once by CMUIRank and refilled through InitItem every time the board is
    /// shown.
    /// </summary>
    protected override void OnCreate()
    {
        mTxtNO = GetElement<UIText>("TxtNO");
        mTxtName = GetElement<UIText>("Name");
        mTxtScore = GetElement<UIText>("Text");
        mImgHead = GetElement<UIImage>("Head");
        mImgNO = GetElement<UIImage>("ImgNO");
        mImgTitle = GetElement<UIImage>("Title");
    }

    /// <summary>
    /// 刷新节点信息
    /// </summary>
    /// <param name="rank"></param>
    /// <param name="nameIndex"></param>
    /// <param name="score"></param>
    /// <param name="name"></param>
    public void InitItem(int rank, int nameIndex, int score, string name)
    {
        RCPlayerData pd = RCPlayerData.Instance;
        mTxtNO.SetText(rank.ToString());
        mTxtScore.SetText(score.ToString());
        // Text and medal are reset first because rows are reused; without this a row that once
        // held a top-three rank would keep its medal.
        mImgNO.Hide();
        mTxtNO.Show();
        // Ranks of 3 or less swap the number for a medal sprite, e.g. rank 2 loads "ph_jp_02" at
        // its native size.
        if (rank <= 3)
        {
            mImgNO.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "ph_jp_0" + rank)));
            mImgNO.Show();
            mImgNO.image.SetNativeSize();
            mTxtNO.Hide();
        }
        // -1 marks the player's own row: name and head come from the saved profile and the title
        // index from RCUILogic.GetRank, e.g. title 2 loads "ph_a_02".
        if (nameIndex == -1)
        {
            mTxtName.SetText(pd.pRankName);
            mImgHead.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, pd.pRankHead)));
            int index = 0;
            int title = SingletonNoMono<RCUILogic>.Instance.GetRank(out index);
            mImgTitle.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "ph_a_0" + title)));
        }
        else
        {
            // An unknown name index logs and returns after rank and score are set, leaving name,
            // head and title from the row's previous use.
            if (!ConfigDataT<CMRankInfoData>.dataMap.ContainsKey(nameIndex))
            {
                Debug.Log("名字序列错误=" + nameIndex);
                return;
            }
            mTxtName.SetText(ConfigDataT<CMRankInfoData>.dataMap[nameIndex].pName);
            string[] names = new string[] {"ph_tx_01", "ph_tx_02", "ph_tx_03", "ph_tx_04", "ph_tx_05"};
            // Integer Random.Range excludes its upper bound, so one of the five heads (index 0 to
            // 4) is picked and the title is 1, 2 or 3; both change on every refresh.
            mImgHead.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, names[Random.Range(0, names.Length)])));
            int title = Random.Range(1, 4);
            mImgTitle.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "ph_a_0" + title)));
        }
    }
}

/// <summary>
/// 排行榜页面
/// </summary>
public class CMUIRank : UIElement 
{
    /// <summary>
    /// 编辑按钮
    /// </summary>
    private QQKPUIButton mBtnEditor;

    /// <summary>
    /// 个人排行榜信息
    /// </summary>
    private CMUIRankInfo mCMUIRankInfo;

    /// <summary>
    /// 玩家数据
    /// </summary>
    private RCPlayerData pd;

    /// <summary>
    /// 需要显示的排行榜信息
    /// </summary>
    private Dictionary<int, string> mDicRank;

    /// <summary>
    /// 排行榜节点列表
    /// </summary>
    private List<CMRankItem> mListRankItem = new List<CMRankItem>();

    /// <summary>
    /// 原始节点
    /// </summary>
    private GameObject mObjOrigin;

    /// <summary>
    /// 玩家的排名
    /// </summary>
    private int mPlayRank;

    /// <summary>
    /// 是否需要缓动显示
    /// </summary>
    private bool mIsAppear;

    /// <summary>
    /// ui组件列表
    /// </summary>
    private List<Graphic> mGraphics = new List<Graphic>();

    /// <summary>
    /// 缓动显示
    /// </summary>
    public bool pIsAppear 
    {
        // Setting true starts the fade-in driven by Update; DisplayAppear also sets it after
        // zeroing every alpha.
        set { mIsAppear = value; }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void OnCreate()
    {
        mCMUIRankInfo = GetElement<CMUIRankInfo>("Rank/Board/CMUIRankInfo");
        mObjOrigin = transform.FindChild("Rank/Board/ScrollView/Viewport/Content/Item").gameObject;
        mObjOrigin.SetActive(false);
        CMRankItem item;
        // All GlobalInitValue.pMaxRankItem rows are built up front; RefreshUI shows the ones it
        // fills.
        for (int i = 0, max = GlobalInitValue.pMaxRankItem; i < max; ++i)
        {
            item = AddElement<CMRankItem>(mObjOrigin, "item" + i);
            mListRankItem.Add(item);
        }
        RectTransform rect = transform.FindChild("Rank/Board/ScrollView/Viewport/Content").GetComponent<RectTransform>();
        GridLayoutGroup group = rect.GetComponent<GridLayoutGroup>();
        Vector2 size = rect.sizeDelta;
        // Content height is top padding plus all cells plus the gaps between them, e.g. 20 rows of
        // height 100 with spacing 5 and top padding 10 give 10 + 2000 + 95 = 2105.
        size.y = group.padding.top + mListRankItem.Count * group.cellSize.y + (mListRankItem.Count - 1) * group.spacing.y;
        rect.sizeDelta = size;
        // The Graphic components of the board and of every row are gathered once so the fade can
        // drive all their alpha values together.
        mGraphics.AddRange(transform.FindChild("Rank/Board").GetComponentsInChildren<Graphic>());
        for(int i = 0, max = mListRankItem.Count; i < max; ++i)
        {
            mGraphics.AddRange(mListRankItem[i].transform.GetComponentsInChildren<Graphic>());
        }
    }

    /// <summary>
    /// 刷新接口
    /// </summary>
    private void Update()
    {
        // Each frame moves every alpha a Time.deltaTime fraction of the remaining gap to 1; at 60
        // fps one step covers about 1.7% of the gap, so going from 0 to 0.95 takes roughly 178
        // frames, about 3 seconds.
        if (mIsAppear)
        {
            for (int i = 0, max = mGraphics.Count; i < max; ++i)
            {
                Color color = mGraphics[i].color;
                color.a = Mathf.Lerp(color.a, 1f, Time.deltaTime);
                mGraphics[i].color = color;
                // Only the last graphic is tested; when started by DisplayAppear all alphas begin
                // at 0 and rise in step, and once this one reaches 0.95 every alpha snaps to 1.
                // With an empty list the flag stays set until reset or hide.
                if (i == max -1 && color.a >= 0.95f)
                {
                    mIsAppear = false;
                    ResetAllGraphic();
                }
            }
        }
    }

    /// <summary>
    /// 显示
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();
        // pd is fetched again on every show, so the board always reads current player data.
        pd = RCPlayerData.Instance;
        mPlayRank = 0;
        // Keys are passed to CMRankItem as name indexes, with -1 standing for the player's own
        // row; values are split on '|' into score and name, and mPlayRank receives the player's
        // rank for the summary.
        mDicRank = pd.GetRankTop20(out mPlayRank);
        if (mCMUIRankInfo != null)
        {
            mCMUIRankInfo.RefreshUI(mPlayRank);
            mCMUIRankInfo.Show();
        }
        RefreshUI();
        // Restores full alpha and cancels any fade, so the board starts fully visible;
        // DisplayAppear has to run after this for a fade to show.
        ResetDateInfo();
        // The editor opens automatically on each show until the player's first edit has set
        // pIsFirstRankEditor.
        if (!pd.pIsFirstRankEditor)
        {
            DisplayRankEditorPanel();
        }
    }

    /// <summary>
    /// 刷新描述节点信息
    /// </summary>
    private void RefreshUI()
    {
        // Rows are filled in dictionary enumeration order and ranked by position, so the first
        // entry gets rank 1; more entries than pre-built rows throws ArgumentOutOfRangeException,
        // and rows past the last entry are not hidden here.
        int index = 0;
        string[] strs;
        foreach (KeyValuePair<int, string> pairs in mDicRank)
        {
            // E.g. "1500|x" gives score 1500 and name "x"; the first part must parse as an int and
            // a second part must exist.
            strs = pairs.Value.Split('|');
            mListRankItem[index].InitItem(index + 1, pairs.Key, int.Parse(strs[0]), strs[1]);
            mListRankItem[index].Show();
            ++index;
        }
    }

    /// <summary>
    /// 重置所有时间信息
    /// </summary>
    private void ResetDateInfo()
    {
        // Only resets graphic alpha and the fade flag; no date values are touched.
        ResetAllGraphic();
    }

    /// <summary>
    /// 隐藏回调
    /// </summary>
    protected override void OnHide()
    {
        base.OnHide();
        // Stops the fade where it is without restoring alpha; the next show restores it.
        mIsAppear = false;
    }

    /// <summary>
    /// 按钮回调
    /// </summary>
    /// <param name="go"></param>
    private void OnButtonClick(GameObject go)
    {
        if (go == mBtnEditor.gameObject)
        {
            DisplayRankEditorPanel();
        }
    }

    /// <summary>
    /// 显示排行榜信息编辑界面
    /// </summary>
    public void DisplayRankEditorPanel()
    {     
        CMRankEditorPanel rankUI = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CMRankEditorPanel>();
        if (rankUI != null)
        {
            // The callback redraws from the cached mDicRank and mPlayRank instead of fetching
            // again; the player's row and summary still pick up the new name and head because they
            // read them from RCPlayerData.
            rankUI.SetSaveAction(delegate(bool flag)
            {
                RefreshUI();
                if (mCMUIRankInfo != null)
                {
                    mCMUIRankInfo.RefreshUI(mPlayRank);
                    mCMUIRankInfo.Show();
                }
            });
            rankUI.Show();
        }
    }

    /// <summary>
    /// 销毁回调
    /// </summary>
    void OnDestroy()
    {
        // Destroys the row GameObjects and empties the list so no destroyed rows stay referenced.
        for (int i = 0, max = mListRankItem.Count; i < max; ++i)
        {
            Destroy(mListRankItem[i].gameObject);
        }
        mListRankItem.Clear();
    }

    /// <summary>
    /// 重置所有ui组件
    /// </summary>
    private void ResetAllGraphic()
    {
        // Sets every alpha to 1 and clears the fade flag, which ends any fade in progress.
        for (int i = 0, max = mGraphics.Count; i < max; ++i)
        {
            Color color = mGraphics[i].color;
            color.a = 1;
            mGraphics[i].color = color;
        }
        mIsAppear = false;
    }

    /// <summary>
    /// 缓动显示
    /// </summary>
    public void DisplayAppear()
    {
        // Drops every alpha to 0 and starts the fade that Update then eases back toward 1.
        for (int i = 0, max = mGraphics.Count; i < max; ++i)
        {
            Color color = mGraphics[i].color;
            color.a = 0;
            mGraphics[i].color = color;
        }
        mIsAppear = true;
    }
}

/// <summary>
/// 排行榜信息编辑
/// </summary>
public class CMUIRankEditor : UIElement
{
    /// <summary>
    /// 关闭按钮
    /// </summary>
    private QQKPUIButton mBtnClose;

    /// <summary>
    /// 确定按钮
    /// </summary>
    private QQKPUIButton mBtnSure;

    /// <summary>
    /// 玩家数据
    /// </summary>
    private RCPlayerData pd;

    /// <summary>
    /// 原始节点
    /// </summary>
    private GameObject mObjOrigin;

    /// <summary>
    /// 玩家名字
    /// </summary>
    private InputField mInputName;

    /// <summary>
    /// 头像信息列表
    /// </summary>
    private List<CMHeadItem> mListHeadItem = new List<CMHeadItem>();  

    /// <summary>
    /// 保存排行榜信息
    /// </summary>
    private System.Action<bool> mSaveAction;

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void OnCreate()
    {
        // Builds the same head list as CMRankEditorPanel, but as an embedded element with its own
        // ButtonClick and an explicit Release in place of the panel's OnButtonClick and OnDestroy.
        mBtnClose = GetElement<QQKPUIButton>("Content/CloseContent/BtnClose");
        mBtnClose.OnBindEventClick(ButtonClick);
        mBtnSure = GetElement<QQKPUIButton>("BtnSure");
        mBtnSure.OnBindEventClick(ButtonClick);
        mObjOrigin = transform.FindChild("Content/ScrollView/Viewport/Content/Item").gameObject;
        mObjOrigin.SetActive(false);
        CMHeadItem item;
        List<int> list = new List<int>(ConfigDataT<CMRankEditorData>.dataMap.Keys);
        for (int i = 0, max = list.Count; i < max; ++i)
        {
            item = AddElement<CMHeadItem>(mObjOrigin, "item" + i);
            item.InitItem(list[i]);
            item.OnItemSelect = OnItemSelect;
            item.Show();
            mListHeadItem.Add(item);
        }
        mInputName = transform.FindChild("InputName").GetComponent<InputField>();
    }

    /// <summary>
    /// 显示
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();
        pd = RCPlayerData.Instance;
        mBtnClose.transform.parent.gameObject.SetActive(true);
        mInputName.text = pd.pRankName;
        // As in the panel, a first edit hides the close container, saves the first config head and
        // sets the first-edit flag immediately.
        if (!pd.pIsFirstRankEditor)
        {
            mBtnClose.transform.parent.gameObject.SetActive(false);
            pd.pIsFirstRankEditor = true;
            ResetHeadImg();
            mListHeadItem[0].ResetIsCurHead(true);
            pd.pRankHead = mListHeadItem[0].pHeadName;
            pd.Save();
        }
        else
        {
            ResetHeadImg(pd.pRankHead);
        }      
    }

    /// <summary>
    /// 重置头像节点
    /// </summary>
    /// <param name="headName"></param>
    private void ResetHeadImg(string headName = "")
    {
        // Marks items by head name; equal names across entries are all marked and confirm takes
        // the first.
        for (int i = 0, max = mListHeadItem.Count; i < max; ++i)
        {
            if (mListHeadItem[i].pHeadName.Equals(headName))
            {
                mListHeadItem[i].ResetIsCurHead(true);
            }
            else
            {
                mListHeadItem[i].ResetIsCurHead(false);
            }
        }
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    protected override void OnHide()
    {
        base.OnHide();
    }

    /// <summary>
    /// 按钮点击回调
    /// </summary>
    /// <param name="go"></param>
    private void ButtonClick(GameObject go)
    {
        if (go == mBtnClose.gameObject)
        {
            Hide();
        }
        else if(go == mBtnSure.gameObject)
        {
            // Unlike CMRankEditorPanel, confirming here skips the sensitive-word check and saves
            // the typed name as is.
            string name = string.Empty;
            for (int i = 0, max = mListHeadItem.Count; i < max; ++i)
            {
                if (mListHeadItem[i].pIsClick)
                {
                    name = mListHeadItem[i].pHeadName;
                    break;
                }
            }
            pd.pRankHead = name;
            pd.pRankName = mInputName.text;
            pd.Save();
            // The save callback runs after the profile is saved and the element hidden, and is
            // cleared after one call.
            Hide();
            if (mSaveAction != null)
            {
                mSaveAction(true);
                mSaveAction = null;
            }
        }
    }

    /// <summary>
    /// 选中头像回调
    /// </summary>
    /// <param name="id"></param>
    private void OnItemSelect(int id)
    {
        // pd is assigned in OnShow, so the unlock check below needs the element to have been
        // shown.
        if (!ConfigDataT<CMRankEditorData>.dataMap.ContainsKey(id))
        {
            Debug.LogError("不存在该id=" + id);
            return;
        }
        if (!pd.GetRoleUnlock(ConfigDataT<CMRankEditorData>.dataMap[id].pRoleId))
        {
            QQKPUIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "请先购买该角色");
            return;
        }
        ResetHeadImg(ConfigDataT<CMRankEditorData>.dataMap[id].pImgHead);
    }

    /// <summary>
    /// 设置保存回调
    /// </summary>
    /// <param name="action"></param>
    public void SetSaveAction(System.Action<bool> action)
    {
        mSaveAction = action;
    }

    /// <summary>
    /// 销毁回调
    /// </summary>
    public void Release()
    {
        // Has to be called explicitly to destroy the head items; the list is emptied, so a second
        // call does nothing.
        for (int i = 0, max = mListHeadItem.Count; i < max; ++i)
        {
            Destroy(mListHeadItem[i].gameObject);
        }
        mListHeadItem.Clear();
    }
}

/// <summary>
/// Shows the player's own summary: rank or an unranked marker, best score, saved name and head, and
/// a title from RCUILogic.GetRank.
/// </summary>
public class CMUIRankInfo : UIElement
{
    private const string PATH = "Image/CM/CMRankPanel/{0}";
    private const string TASKPATH = "Image/CM/CMTaskPanel/{0}";
    /// <summary>
    /// 不在排行中
    /// </summary>
    private UIImage mImgUnRank;
    /// <summary>
    /// 最佳排行
    /// </summary>
    private UIText mTxtRank;
    /// <summary>
    /// 最佳分数
    /// </summary>
    private UIText mTxtScore;

    /// <summary>
    /// 排行榜名字
    /// </summary>
    private UIText mTxtName;

    /// <summary>
    /// 排行头像
    /// </summary>
    private UIImage mImgHead;

    /// <summary>
    /// 称号
    /// </summary>
    private UIImage mImgTitle;

    protected override void OnCreate()
    {
        mImgUnRank = GetElement<UIImage>("ImgUnRank");
        mTxtRank = GetElement<UIText>("Rank");
        mTxtScore = GetElement<UIText>("Score");
        mTxtName = GetElement<UIText>("Name");
        mImgHead = GetElement<UIImage>("Head");
        mImgTitle = GetElement<UIImage>("Title");
    }

    /// <summary>
    /// 刷新节点信息
    /// </summary>
    public void RefreshUI(int rank)
    {
        RCPlayerData pd = RCPlayerData.Instance;
        mImgUnRank.Hide();
        mTxtRank.Hide();
        // Ranks up to 100 show as a number and higher ranks show the unranked image, e.g. 57 shows
        // "57" and 150 shows the image; both start hidden so exactly one is visible.
        if (rank <= 100)
        {
            mTxtRank.SetText(rank);
            mTxtRank.Show();
        }
        else
        {
            mImgUnRank.Show();
        }
        // The score shown is the player's best endless value, not a figure taken from the top
        // list.
        mTxtScore.SetText(pd.pBestEndlessDis);
        mTxtName.SetText(pd.pRankName);
        mImgHead.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, pd.pRankHead)));
        int index = 0;
        int title = SingletonNoMono<RCUILogic>.Instance.GetRank(out index);
        mImgTitle.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "ph_a_0" + title)));
    }
}

/// <summary>
/// Settings dialog with music and sound toggles stored in RCPlayerData, a close button and an about
/// button that opens the embedded CMUIAbout page.
/// </summary>
public class CMSettingPanel : UIBoxBase 
{
    /// <summary>
    /// 关闭按钮
    /// </summary>
    private QQKPUIButton mBtnClose;

    /// <summary>
    /// 音乐开关
    /// </summary>
    private QQKPUIButton mBtnMusic;

    /// <summary>
    /// 音效开关
    /// </summary>
    private QQKPUIButton mBtnSound;

    /// <summary>
    /// 关于按钮
    /// </summary>
    private QQKPUIButton mBtnAbout;

    /// <summary>
    /// 玩家数据
    /// </summary>
    private RCPlayerData pd;

    /// <summary>
    /// 关于界面
    /// </summary>
    private CMUIAbout mCMUIAbout;

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void OnCreate()
    {
        mBtnClose = GetElement<QQKPUIButton>("Content/CloseContent/BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);
        mBtnAbout = GetElement<QQKPUIButton>("Content/BtnAbout");
        mBtnAbout.OnBindEventClick(OnButtonClick);
        mBtnMusic = GetElement<QQKPUIButton>("Content/Paper/Music/BtnMusic");
        mBtnMusic.NeedAnimate = false;
        mBtnMusic.OnBindEventClick(OnButtonClick);
        mBtnSound = GetElement<QQKPUIButton>("Content/Paper/Sound/BtnSound");
        mBtnSound.NeedAnimate = false;
        mBtnSound.OnBindEventClick(OnButtonClick);
        // The about page starts hidden and is only shown through the about button.
        mCMUIAbout = GetElement<CMUIAbout>("CMUIAbout");
        mCMUIAbout.Hide();
    }

    /// <summary>
    /// 显示
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();
        pd = RCPlayerData.Instance;
        CommonRefresh(mBtnMusic.transform, pd.pIsMusic);
        CommonRefresh(mBtnSound.transform, pd.pIsSound);
        mBtnAbout.Show();
        // The about button is hidden whenever SystemCaller returns null or empty about text.
        if(string.IsNullOrEmpty(SingletonNoMono<SystemCaller>.Instance.AboutInfo()))
        {
            mBtnAbout.Hide();
        }
    }

    /// <summary>
    /// Hides all children of the toggle, then shows child 0 for on and child 1 for off, so each
    /// toggle needs at least two children in that order.
    /// </summary>
    private void CommonRefresh(Transform go, bool isOpen = true)
    {
        for (int i = 0, max = go.childCount; i < max; ++i)
        {
            go.GetChild(i).gameObject.SetActive(false);
        }
        if (isOpen)
        {
            go.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            go.GetChild(1).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 按钮点击回调
    /// </summary>
    /// <param name="go"></param>
    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnClose.gameObject)
        {
            Hide();
        }
        else if (go == mBtnMusic.gameObject)
        {
            // pd comes from OnShow; music flips its flag, redraws the toggle and passes the new
            // state to SEHAudioManager.ResumeBGM, while sound below only flips its flag and
            // redraws.
            pd.pIsMusic = !pd.pIsMusic;
            CommonRefresh(mBtnMusic.transform, pd.pIsMusic);
            SEHAudioManager.Instance.ResumeBGM(pd.pIsMusic);
        }
        else if (go == mBtnSound.gameObject)
        {
            pd.pIsSound = !pd.pIsSound;
            CommonRefresh(mBtnSound.transform, pd.pIsSound);
        }
        else if(go == mBtnAbout.gameObject)
        {
            if(mCMUIAbout != null)
            {
                mCMUIAbout.Show();
            }
        }
    }
}

/// <summary>
/// 关于界面
/// </summary>
public class CMUIAbout : UIElement
{
    /// <summary>
    /// Holds the about text followed by a newline and SystemCaller's statement text, rebuilt on
    /// each show.
    /// </summary>
    private UIText mTxt;

    private QQKPUIButton mBtnClose;

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void OnCreate()
    {
        mBtnClose = GetElement<QQKPUIButton>("Content/CloseContent/BtnClose");
        mBtnClose.OnBindEventClick(ButtonClick);
        mTxt = GetElement<UIText>("Content/Paper/Text");
    }

    /// <summary>
    /// 显示
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();
        // Built on every show, so any change in SystemCaller's text appears the next time the page
        // opens.
        mTxt.SetText(SingletonNoMono<SystemCaller>.Instance.AboutInfo() + "\n" + SingletonNoMono<SystemCaller>.Instance.StateMent_Function());
    }

    /// <summary>
    /// 按钮点击回调
    /// </summary>
    /// <param name="go"></param>
    private void ButtonClick(GameObject go)
    {
        if (go == mBtnClose.gameObject)
        {
            Hide();
        }
    }
}

/// <summary>
/// 开始界面购买道具节点
/// </summary>
public class CMBeginBuyPanel : MonoBehaviour 
{
    void Start () {
    }
	
	void Update () {
	    
	}
}

/// <summary>
/// 商店购买节点
/// </summary>
public class CMShopItem : UIElement 
{
    //信息费格式化
    private const string HINTCONTENT = "信息费:{0}元";

    //字体大小
    private const int BIGFONTSIZE = 25;
    /// <summary>
    /// Hint font sizes: SMALLFONTSIZE when PublishMentGame returns 1, BIGFONTSIZE otherwise.
    /// </summary>
    private const int SMALLFONTSIZE = 20;

    /// <summary>
    /// Shop art loads from SHOPPATH, button images from COMMONPATH and cost item icons from
    /// GETPATH.
    /// </summary>
    private const string SHOPPATH = "Image/CM/CMShopPanel/{0}";
    private const string COMMONPATH = "Image/CM/CMCommon/{0}";
    private const string GETPATH = "Image/CM/CMGetPanel/{0}";

    /// <summary>
    /// 内容图
    /// </summary>
    private UIImage mContent;

    /// <summary>
    /// 已购买图
    /// </summary>
    private UIImage mHad;

    /// <summary>
    /// 按钮图
    /// </summary>
    private UIImage mImgBtn;

    /// <summary>
    /// 描述TEXT
    /// </summary>
    private UIText mHint;

    /// <summary>
    /// 花费文字
    /// </summary>
    private UIText mTxtCost;

    /// <summary>
    /// 花费图
    /// </summary>
    private UIImage mImgCost;

    /// <summary>
    /// 购买按钮
    /// </summary>
    private QQKPUIButton mBtnBuy;

    /// <summary>
    /// 对应配置id
    /// </summary>
    private int mShopId;

    /// <summary>
    /// 购买回调
    /// </summary>
    public ItemDelegate OnItemBuy;

    /// <summary>
    /// 对应配置id
    /// </summary>
    public int pShopId 
    {
        get { return mShopId; }
    }

    /// <summary>
    /// Signature of OnItemBuy; the argument is the item's CMShopData id.
    /// </summary>
    public delegate void ItemDelegate(int itemID);

    protected override void OnCreate()
    {
        mContent = GetElement<UIImage>("Content");
        mHint = GetElement<UIText>("Hint");
        mHad = GetElement<UIImage>("Had");
        mBtnBuy = GetElement<QQKPUIButton>("BtnBuy");
        mBtnBuy.OnBindEventClick(ButtonClick);
        mImgBtn = GetElement<UIImage>("BtnBuy/Image");
        mImgCost = GetElement<UIImage>("Cost");
        mTxtCost = GetElement<UIText>("Cost/Text");
    }

    /// <summary>
    /// 初始化item信息
    /// </summary>
    /// <param name="id"></param>
    public void InitItem(int id)
    {
        mShopId = id;
        // Every config lookup here uses the indexer, so an id missing from CMShopData throws
        // KeyNotFoundException.
        mContent.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(SHOPPATH, ConfigDataT<CMShopData>.dataMap[mShopId].artId)));
        // Both branches set the same hint text and differ only in font size.
        if (SingletonNoMono<SystemCaller>.Instance.PublishMentGame() == 1)
        {
            mHint.board.fontSize = SMALLFONTSIZE;
            mHint.SetText(string.Format(HINTCONTENT, ConfigDataT<CMShopData>.dataMap[mShopId].costHintId));
            // When EAni_Function returns 1, a costHintId of "29" is shown as 30 instead, giving
            // "信息费:30元".
            if (SingletonNoMono<SystemCaller>.Instance.EAni_Function() == 1 && ConfigDataT<CMShopData>.dataMap[mShopId].costHintId == "29")
            {
                mHint.SetText(string.Format(HINTCONTENT, 30));
            }
        }
        else
        {
            mHint.board.fontSize = BIGFONTSIZE;
            mHint.SetText(string.Format(HINTCONTENT, ConfigDataT<CMShopData>.dataMap[mShopId].costHintId));
            if (SingletonNoMono<SystemCaller>.Instance.EAni_Function() == 1 && ConfigDataT<CMShopData>.dataMap[mShopId].costHintId == "29")
            {
                mHint.SetText(string.Format(HINTCONTENT, 30));
            }
        }        
        // spill 0 shows a cost icon and amount in place of the hint; any other spill value shows
        // the hint and hides the icon.
        if (ConfigDataT<CMShopData>.dataMap[mShopId].spill == 0)
        {
            mHint.Hide();
            mImgCost.Show();
            mImgCost.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(GETPATH, ConfigDataT<CMShopData>.dataMap[mShopId].costItem)));//获得道具图标
            mTxtCost.SetText(ConfigDataT<CMShopData>.dataMap[mShopId].costValue);
        }
        else
        {
            mHint.Show();
            mImgCost.Hide();
        }
        // Runs after the spill step and overrides it: ShowTip_Function 0 hides the hint for every
        // item, otherwise the hint is re-shown only when spill is exactly 1, so spill 0 stays
        // hidden.
        if(SingletonNoMono<SystemCaller>.Instance.ShowTip_Function()== 0)
        {
            mHint.Hide();
        }
        else
        {
            if(ConfigDataT<CMShopData>.dataMap[mShopId].spill== 1)
            {
                mHint.Show();
            }
        }
        // ShowTipHD_Function picks hint alpha 0.9, 0.5 or 1 for results 0, 1 and 2; any other
        // result keeps the current color.
        if(SingletonNoMono<SystemCaller>.Instance.ShowTipHD_Function()==0)
        {
            mHint.SetColor(new Color(1f , 1f, 1f,0.9f));
        }
        else if(SingletonNoMono<SystemCaller>.Instance.ShowTipHD_Function()==1)
        {
            mHint.SetColor(new Color(1f, 1f, 1f, 0.5f));
        }
        else if (SingletonNoMono<SystemCaller>.Instance.ShowTipHD_Function() == 2)
        {
            mHint.SetColor(new Color(1f, 1f, 1f, 1f));
        }
        // Buy_Function picks the buy button sprite LQ, GM or QG for results 0, 1 and 2; any other
        // result keeps the existing sprite.
        if (SingletonNoMono<SystemCaller>.Instance.Buy_Function()==0)//购买按钮状态调整
        {
            mImgBtn.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(COMMONPATH, "LQ")));//领取
        }
        else if(SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 1)
        {
            mImgBtn.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(COMMONPATH, "GM"))); //购买道具图片name：GM
        }
        else if(SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 2)
        {
            mImgBtn.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(COMMONPATH, "QG")));//去购买
        }
        // Runs last, so the bought state decides whether the buy button is visible at all.
        DisplayHadUI();
    }

    /// <summary>
    /// 按钮点击回调
    /// </summary>
    /// <param name="go"></param>
    private void ButtonClick(GameObject go)
    {
        // Every click bound here forwards the shop id; the listener decides what a purchase does.
        if (OnItemBuy != null)
        {
            OnItemBuy(mShopId);
        }
    }

    /// <summary>
    /// 刷新已购买ui
    /// </summary>
    public void DisplayHadUI()
    {
        // A shop limit of exactly 1 shows the bought marker and hides the buy button; any other
        // value shows the button. Public so the owner can refresh an item after a purchase.
        if ( RCPlayerData.Instance.GetShopLimit(mShopId) == 1)
        {
            mHad.Show();
            mBtnBuy.Hide();
        }
        else
        {
            mHad.Hide();
            mBtnBuy.Show();
        }
    }
}
