/*
 * Runs the level-selection screen. It builds one CMLevelItem per level type from a template. On
 * show it refreshes every item, selects the first one and fills the CMUILevelInfo area. It then
 * replays any experience gain recorded in player data as an animation. While ActivityOnlineCtl's
 * pIsDifDegreeEft flag is set, close, select and start requests are ignored. A start checks
 * stamina, then updates player data and starts the game inside a GiftClickList callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UGUI;
using UnityEngine.UI;

/// <summary>
/// CM级别界面
/// </summary>
public class CMLevelPanel : UIBoxBase
{
    private QQKPUIButton mBtnClose;
    private QQKPUIButton mBtn99;

    private GameObject mObjLevelItem;
    private ScrollRect mScroll;
    private RectTransform mRTContent;
    private List<CMLevelItem> mListLevelItem = new List<CMLevelItem>();

    private CMUILevelInfo mCMUILevelInfo;

    private RCPlayerData pd;

    protected override void OnCreate()
    {
        mBtnClose = GetElement<QQKPUIButton>("BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);

        mBtn99 = GetElement<QQKPUIButton>("Btn99");
        mBtn99.OnBindEventClick(OnButtonClick);
        // Hidden by default; the C key in Update toggles it.
        mBtn99.Hide();

        mObjLevelItem = base.transform.FindChild("LevelInfo/LevelItem").gameObject;
        mObjLevelItem.SetActive(false);
        mScroll = base.transform.FindChild("LevelInfo/ScrollView").GetComponent<ScrollRect>();
        mRTContent = mScroll.transform.FindChild("Viewport/Content").GetComponent<RectTransform>();

        // Items are made only for config keys 1, 2 and 3, in the key enumeration order. The object
        // name uses the position in the key list, not the id.
        List<int> list = new List<int>(ConfigDataT<CMLevelData>.dataMap.Keys);
        CMLevelItem item = null;
        for (int i = 0, count = list.Count; i < count; ++i)
        {
            if (list[i] == 1 || list[i] == 2 || list[i] == 3)
            {
                item = AddElement<CMLevelItem>(mObjLevelItem, "Item" + i);
                // Reparented into the scroll content with its rotation reset, so the copy lines up
                // in the list.
                item.transform.SetParent(mRTContent);
                item.transform.localRotation = Quaternion.identity;
                item.InitItem(list[i]);
                item.OnItemSelect = OnItemSelect;
                item.OnItemLockTip = OnItemLockTip;
                item.Show();
                mListLevelItem.Add(item);
            }
        }

        mCMUILevelInfo = GetElement<CMUILevelInfo>("CMUILevelInfo");
        mCMUILevelInfo.OnStartEvent = OnStartEvent;
    }

    protected override void OnShow()
    {
        base.OnShow();
        pd = RCPlayerData.Instance;
        SingletonNoMono<SystemCaller>.Instance.OnEvent("useract", "selectlevel", "1");
        ActivityOnlineCtl.Instance.pLevelDiffculty = 0;

        QQKPUIManager.Instance.SwitchOrtPerCam(true);
        for (int i = 0 , count = mListLevelItem.Count; i < count; ++i)
        {
            mListLevelItem[i].RefreshUI();
            // The first item starts selected. OnShow needs at least one item, since
            // mListLevelItem[0] is read below.
            mListLevelItem[i].DisplaySelectUI(i == 0);
        }
        if(mCMUILevelInfo != null)
        {
            mCMUILevelInfo.Show();
            // CMUILevelInfo.RefreshUI returns early when given the id it already shows.
            mCMUILevelInfo.RefreshUI(mListLevelItem[0].pId , false);
        }
        // Runs last so that a pending gain replaces the default selection made above.
        DisplayDiffcultyEft();
    }

    protected override void OnHide()
    {
        base.OnHide();
        SingletonNoMono<SystemCaller>.Instance.OnEvent("useract", "selectlevel", "2");
        QQKPUIManager.Instance.SwitchOrtPerCam(false);
        if(mCMUILevelInfo != null)
        {
            mCMUILevelInfo.Hide();
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        // While the difficulty effect plays, the shared flag blocks close and start. The same
        // check guards selection and start events.
        if(ActivityOnlineCtl.Instance.pIsDifDegreeEft)
        {
            Debug.Log("特效播放中");
            return;
        }

        if (go == mBtnClose.gameObject)
        {
            Hide();
        }
        else if(go == mBtn99.gameObject)
        {
            CommonStartLogic(9, 9);
        }
    }

    private void OnItemSelect(int id)
    {
        ItemSelect(id, true);
    }

    /// <summary>
    /// isHandMode is true for user clicks and false when the effect path selects an item, and it is
    /// passed on to the info area. Every item is refreshed, then only the one with the given id is
    /// marked selected.
    /// </summary>
    private void ItemSelect(int id , bool isHandMode = false)
    {
        if (ActivityOnlineCtl.Instance.pIsDifDegreeEft)
        {
            Debug.Log("特效播放中");
            return;
        }

        mCMUILevelInfo.RefreshUI(id , isHandMode);
        for (int i = 0, count = mListLevelItem.Count; i < count; ++i)
        {
            mListLevelItem[i].RefreshUI();
            mListLevelItem[i].DisplaySelectUI(mListLevelItem[i].pId == id);
        }
    }

    private void OnStartEvent(int type , int id)
    {
        if (ActivityOnlineCtl.Instance.pIsDifDegreeEft)
        {
            Debug.Log("特效播放中");
            return;
        }
        CommonStartLogic(type, id);
    }

    private void OnItemLockTip(int id)
    {
        // Only ids 2 and 3 have a tip; other ids show nothing.
        switch(id)
        {
            case 2:
                QQKPUIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "赢得冠军争夺赛前三名一次解锁水果争夺赛");
                break;
            case 3:
                QQKPUIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "成功切满水果一次解锁无尽限时赛");
                break;
        }
    }

    private void CommonStartLogic(int type, int id)
    {
        // Stamina is checked only once the guide is finished; before that, a level starts without
        // it.
        if (pd.pIsFinishGuide && !pd.IsPropEnough((int)EGlobalPropID.Physical, 1))
        {
            QQKPUIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "体力不足，请前往商店购买");
            return;
        }

        List<int> giftList = new List<int>();
        giftList.Add(202);
        // The start steps run inside the GiftClickList callback, whatever flag it passes. They
        // increment pCurSelectLevel, store the type as the unique level id and the id as
        // difficulty, save, and start the main panel.
        QQKPUIManager.Instance.GiftClickList(giftList, (bool flag) =>
        {
            pd.pCurSelectLevel++;
            pd.pCurUniqueLevelID = type;
            ActivityOnlineCtl.Instance.pLevelDiffculty = id;
            pd.Save();
            RCUILogic.Instance.GetMainPanel().SimpleStart();
        }, 0);
    }

    private void Update()
    {
        // Toggles the visibility of the button that starts with type 9 and id 9.
        if(Input.GetKeyDown(KeyCode.C))
        {
            if(mBtn99.pIsShow)
            {
                mBtn99.Hide();
            }
            else
            {
                mBtn99.Show();
            }
        }
    }

    #region 特效相关
    /// <summary>
    /// 显示难度是否提升
    /// </summary>
    private void DisplayDiffcultyEft()
    {
        // pRecordUniqueDegree holds "type|exp"; for example, "2|40" gives type 2 and 40 exp. It is
        // cleared and saved before the type is checked, so an unknown type is dropped. A record
        // without two numeric parts throws before it is cleared.
        if(!string.IsNullOrEmpty(pd.pRecordUniqueDegree))
        {
            string[] track = pd.pRecordUniqueDegree.Split('|');
            int type = int.Parse(track[0]);
            int exp = int.Parse(track[1]);
            pd.pRecordUniqueDegree = string.Empty;
            pd.Save();

            if(!ConfigDataT<CMLevelData>.dataMap.ContainsKey(type))
            {
                return;
            }

            NotifyDisplayEft(type, exp);
            // Set after NotifyDisplayEft so that the ItemSelect inside it is not blocked. It is
            // cleared later, when the item's animation or the degree effect finishes.
            ActivityOnlineCtl.Instance.pIsDifDegreeEft = true;
        }
    }

    /// <summary>
    /// 通知显示提升特效
    /// </summary>
    /// <param name="type"></param>
    /// <param name="exp"></param>
    private void NotifyDisplayEft(int type , int exp)
    {
        // Selects the type first so its item and the info area are showing. The rank is read
        // before and after the experience is applied, so a rise can be detected.
        ItemSelect(type, false);
        int lastRank = pd.GetUniqueLevelRank(type);
        pd.SetUniqueLevelExpByExp(type, exp);
        pd.Save();
        int newRank = pd.GetUniqueLevelRank(type);

        for (int i = 0, count = mListLevelItem.Count; i < count; ++i)
        {
            if (mListLevelItem[i].pId == type)
            {
                mListLevelItem[i].DisplayUpEft(exp, lastRank, newRank);
                break;
            }
        }

        // Only a rank rise plays the info area's degree effect.
        if (newRank > lastRank)
        {
            mCMUILevelInfo.DisplayDegreeEft(newRank);
        }
    }

    #endregion
}
