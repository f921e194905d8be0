/*
 * Builds one button per activity tab and one page per tab under "Pages/". On show it selects the
 * online-day tab, then asks ActivityOnlineCtl for the activity state and hides the wheel and
 * exchange tabs that the player data reports as off. All clicks go through one handler: close,
 * help with the current tab's number, the wheel draw, the code exchange, and otherwise a tab
 * switch. The wheel draw takes two server round trips, first for the odds and then for the drawn
 * index, and each answer ends in a confirm tip.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The online activities page, one tab each (ActivityGameTab, in the order of
/// EnumDataDef.OnlineActivity): the server is asked which activities are on and the wheel and
/// exchange tabs follow it; the wheel draws a prize through the activity server, the exchange tab
/// redeems a gift code, and help explains the tab's activity (DLActiviyExplicationPanel).
/// </summary>
public class ActivityGamePanel : UIBoxBase
{
    private Dictionary<ActivityGameTab, QQKPUIButton> mTabBtns = new Dictionary<ActivityGameTab, QQKPUIButton>();
    private ActivityGameTab mCurTab = ActivityGameTab.None;
    private QQKPUIButton mBtnClose;
    private QQKPUIButton mBtnHelp;
    private QQKPUIButton mBtnDraw;
    private QQKPUIButton mBtnExchange;
    private InputField mInputCode;

    protected override void OnCreate()
    {
        base.OnCreate();
        // Walks every tab value below None. Each value's name is both the button's element path
        // and, in SelectTab, the page's path under "Pages/", so a new tab needs matching objects
        // in the prefab.
        for (ActivityGameTab tab = ActivityGameTab.AOnlineDayTab; tab < ActivityGameTab.None; tab++)
        {
            QQKPUIButton btn = GetElement<QQKPUIButton>(tab.ToString());
            btn.OnBindEventClick(OnButtonClick);
            mTabBtns.Add(tab, btn);
        }
        mBtnClose = GetElement<QQKPUIButton>("CloseBtn");
        mBtnClose.OnBindEventClick(OnButtonClick);
        mBtnHelp = GetElement<QQKPUIButton>("HelpBtn");
        mBtnHelp.OnBindEventClick(OnButtonClick);
        mBtnDraw = GetElement<QQKPUIButton>("Pages/ASecondTab/DrawBtn");
        mBtnDraw.OnBindEventClick(OnButtonClick);
        mBtnExchange = GetElement<QQKPUIButton>("Pages/AExchangeTab/ExchangeBtn");
        mBtnExchange.OnBindEventClick(OnButtonClick);
        mInputCode = transform.Find("Pages/AExchangeTab/CodeInput").GetComponent<InputField>();
    }

    protected override void OnShow()
    {
        base.OnShow();
        // The tab must be selected before the state check, because OnActivityState indexes
        // mTabBtns by mCurTab and the initial None has no entry there.
        SelectTab(ActivityGameTab.AOnlineDayTab);
        ActivityOnlineCtl.Instance.CheckActivityState(OnActivityState);
    }

    /// <summary>
    /// The wheel and exchange tabs are there only while their activity is on.
    /// </summary>
    private void OnActivityState(bool isOpen)
    {
        DLPlayerData pd = DataCenter.Instance.PlayerData;
        mTabBtns[ActivityGameTab.ASecondTab].gameObject.SetActive(pd.ActivityIndexControl((int)EnumDataDef.OnlineActivity.RoundZhuanPan));
        mTabBtns[ActivityGameTab.AExchangeTab].gameObject.SetActive(pd.ActivityIndexControl((int)EnumDataDef.OnlineActivity.Exchange));
        // If the tab being shown was just switched off, the panel falls back to the first tab,
        // which this method never hides.
        if (!mTabBtns[mCurTab].gameObject.activeSelf)
        {
            SelectTab(ActivityGameTab.AOnlineDayTab);
        }
    }

    private void SelectTab(ActivityGameTab tab)
    {
        mCurTab = tab;
        foreach (ActivityGameTab key in mTabBtns.Keys)
        {
            // Every page is toggled, so exactly one page is active after the call.
            transform.Find("Pages/" + key).gameObject.SetActive(key == tab);
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnClose.gameObject)
        {
            Hide();
        }
        else if (go == mBtnHelp.gameObject)
        {
            DLActiviyExplicationPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLActiviyExplicationPanel>();
            // Tabs count from zero, so the explanation page gets 1 for the first tab, 2 for the
            // second, and so on.
            panel.setparam((int)mCurTab + 1);
            panel.Show();
        }
        else if (go == mBtnDraw.gameObject)
        {
            ActivityOnlineCtl.Instance.ZhuanPanProbabilityPowerState(OnWheelOdds);
        }
        else if (go == mBtnExchange.gameObject)
        {
            // The code has to be handed over before ExchangeAction starts, because that call reads
            // it; the answer's activation code comes back in s_code.
            ActivityOnlineCtl.Instance.ExchangeContextInfo(mInputCode.text);
            ActivityOnlineCtl.Instance.ExchangeAction(OnExchangeBack);
        }
        else
        {
            foreach (KeyValuePair<ActivityGameTab, QQKPUIButton> item in mTabBtns)
            {
                if (item.Value.gameObject == go)
                {
                    SelectTab(item.Key);
                }
            }
        }
    }

    /// <summary>
    /// The wheel's odds are in: a prize index is drawn by its weight and reported to the server.
    /// </summary>
    private void OnWheelOdds(bool isDone)
    {
        ActivityOnlineCtl ctl = ActivityOnlineCtl.Instance;
        List<int> odds = ctl.l_Probability;
        int total = 0;
        if (odds != null)
        {
            odds.ForEach(p => total += p);
        }
        // A failed request, a weight sum that is not positive, or a disabled user each stops the
        // draw with the not-open tip.
        if (!isDone || total <= 0 || ctl.i_UserEnabled == 0)
        {
            QQKPUIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "活动暂未开放");
            return;
        }
        // Random.Range with ints excludes the upper bound, so rand is 0..total-1 and the walk
        // below always stops inside the list. Example: odds 10, 30, 60 and rand 45. 45 ≥ 10 leaves
        // 35 at index 1, 35 ≥ 30 leaves 5 at index 2, and 5 < 60 stops, so prize 3 is shown. Zero
        // weights are skipped, since rand never goes below 0.
        int rand = Random.Range(0, total);
        int index = 0;
        while (rand >= odds[index])
        {
            rand -= odds[index];
            index++;
        }
        // The drawn index is sent back to the server; the tip reports success only when both the
        // callback flag and b_SaveSuccessful are true.
        ctl.ZhuanPanAwardID(index, flag =>
        {
            string tip = flag && ctl.b_SaveSuccessful ? "恭喜获得" + (index + 1) + "号奖品" : "抽奖失败，请稍后再试";
            QQKPUIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, tip);
        });
    }

    private void OnExchangeBack(bool isDone)
    {
        string code = ActivityOnlineCtl.Instance.s_code;
        // An empty code counts as failure even when the request itself succeeded.
        string tip = isDone && !string.IsNullOrEmpty(code) ? "兑换成功，激活码：" + code : "兑换码无效";
        QQKPUIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, tip);
    }
}
