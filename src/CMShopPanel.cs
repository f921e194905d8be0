/*
 * On creation, builds one item per CMShopData id in ascending id order from a hidden template, and
 * one tab per tens digit of the ids, read from "Tabs/Tab" plus the page number. SwitchPage shows
 * the items of one page and marks its tab. Buying goes through OnItemBuy, and CommonBuy adds the
 * goods, saves, and hands the data to RCUILogic. While the panel is shown it is registered with
 * RCUILogic, whose UpdatePlayerInfo calls refresh the owned counts of the visible items.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 商店: the CMShopData goods in pages by id (11-19 page 1, 21-29 page 2 coins and diamonds, 31-39
/// page 3 stamina ...), one tab per page. Goods with spill 0 are paid with coins or diamonds, the
/// others through billing (not on this machine: not bought).
/// </summary>
public class CMShopPanel : UIBoxBase, IUpdateInfo
{
    private QQKPUIButton mBtnClose;
    private Dictionary<int, QQKPUIButton> mDicTab = new Dictionary<int, QQKPUIButton>();
    private List<CMShopItem> mListItem = new List<CMShopItem>();
    private List<int> mListId = new List<int>();
    private UICostInfo mUICostInfo;
    private RCPlayerData pd;
    /// <summary>
    /// Starts at page 1. SwitchPage keeps this value, so the shop reopens on the last page viewed
    /// unless pPageIndex is set first.
    /// </summary>
    private int mPageIndex = 1;

    /// <summary>
    /// The page shown when the shop opens.
    /// </summary>
    public int pPageIndex
    {
        get { return mPageIndex; }
        set { mPageIndex = value; }
    }

    protected override void OnCreate()
    {
        mBtnClose = GetElement<QQKPUIButton>("Content/CloseContent/BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);
        mUICostInfo = GetElement<UICostInfo>("UICostInfo");

        GameObject objOrigin = transform.FindChild("Content/ScrollView/Viewport/Content/Item").gameObject;
        objOrigin.SetActive(false);
        List<int> listKey = new List<int>(ConfigDataT<CMShopData>.dataMap.Keys);
        listKey.Sort();
        foreach (int id in listKey)
        {
            CMShopItem item = AddElement<CMShopItem>(objOrigin, "Item" + id);
            item.OnItemBuy = OnItemBuy;
            mListItem.Add(item);
            // mListId runs parallel to mListItem: index i of both refers to the same goods.
            mListId.Add(id);
            // Integer division gives the page; id 23, for example, is page 2.
            int page = id / 10;
            if (!mDicTab.ContainsKey(page))
            {
                QQKPUIButton tab = GetElement<QQKPUIButton>("Tabs/Tab" + page);
                tab.OnBindEventClick(OnButtonClick);
                mDicTab.Add(page, tab);
            }
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        pd = RCPlayerData.Instance;
        SingletonNoMono<RCUILogic>.Instance.RegisterNotify(this);
        mUICostInfo.Show();
        SwitchPage(mPageIndex);
    }

    protected override void OnHide()
    {
        base.OnHide();
        SingletonNoMono<RCUILogic>.Instance.UnregisterNotify(this);
        mUICostInfo.Hide();
    }

    private void SwitchPage(int page)
    {
        mPageIndex = page;
        for (int i = 0, max = mListItem.Count; i < max; i++)
        {
            if (mListId[i] / 10 == page)
            {
                // Items are re-initialised on each switch, so their prices and counts reflect the
                // data at that moment.
                mListItem[i].InitItem(mListId[i]);
                mListItem[i].Show();
            }
            else
            {
                mListItem[i].Hide();
            }
        }
        // The tab of the page shown is marked by its "Select" child.
        foreach (KeyValuePair<int, QQKPUIButton> tab in mDicTab)
        {
            tab.Value.transform.FindChild("Select").gameObject.SetActive(tab.Key == page);
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnClose.gameObject)
        {
            Hide();
            return;
        }
        foreach (KeyValuePair<int, QQKPUIButton> tab in mDicTab)
        {
            if (go == tab.Value.gameObject)
            {
                SwitchPage(tab.Key);
            }
        }
    }

    private void OnItemBuy(int id)
    {
        CMShopData data = ConfigDataT<CMShopData>.dataMap[id];
        if (data.spill != 0)
        {
            // Billing goods are given only when the callback reports true; a false result gives
            // nothing.
            QQKPUIManager.Instance.GiftClick(id, (bool flag) =>
            {
                if (flag)
                {
                    CommonBuy(id);
                }
            });
            return;
        }
        if (pd.IsPropEnough(data.costItem, data.costValue))
        {
            CommonBuy(id);
        }
        else
        {
            // Short of coins or diamonds: the tip, and the page that sells them.
            QQKPUIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, (data.costItem == (int)EGlobalPropID.Coin ? "金币" : "钻石") + "不足");
            // Page 2 holds the coin and diamond goods, so the player lands where they are sold.
            SwitchPage(2);
        }
    }

    private void CommonBuy(int id)
    {
        foreach (KeyValuePair<int, int> item in ConfigDataT<CMShopData>.dataMap[id].getItem)
        {
            pd.AddAll(item.Key, item.Value);
        }
        // Saving happens after all goods are added, so one purchase is written once.
        pd.Save();
        SingletonNoMono<RCUILogic>.Instance.SetPlayerData(pd);
    }

    public void UpdatePlayerInfo(RCPlayerData data)
    {
        for (int i = 0, max = mListItem.Count; i < max; i++)
        {
            if (mListItem[i].pIsShow)
            {
                mListItem[i].DisplayHadUI();
            }
        }
    }
}
