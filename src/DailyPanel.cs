/*
 * Lets the player sign in once per day by comparing the saved sign date with TimeManager's current
 * date, both written as yyyy-MM-dd strings. The sign button is hidden once the two match. Signing
 * stores today's date and adds one to the day count.
 */
using UnityEngine;

/// <summary>
/// The daily sign-in (签到): once a day the player signs, the days signed are counted and saved.
/// </summary>
public class DailyPanel : UIBoxBase
{
    /// <summary>
    /// The same format is used when writing and comparing, so the strings are equal only on the
    /// same calendar day.
    /// </summary>
    private const string DATE_FORMAT = "yyyy-MM-dd";

    private QQKPUIButton mBtnSign;
    private UIText mTxtDays;

    protected override void OnCreate()
    {
        base.OnCreate();
        mTxtDays = GetElement<UIText>("DaysTxt");
        mBtnSign = GetElement<QQKPUIButton>("SignBtn");
        mBtnSign.OnBindEventClick(OnButtonClick);
        GetElement<QQKPUIButton>("CloseBtn").OnBindEventClick(OnButtonClick);
    }

    protected override void OnShow()
    {
        base.OnShow();
        RefreshUI();
    }

    private bool IsSignedToday()
    {
        return DataCenter.Instance.PlayerData.pSignDate == SingletonNoMono<TimeManager>.Instance.pNewDate.ToString(DATE_FORMAT);
    }

    private void RefreshUI()
    {
        mTxtDays.SetText(string.Format("已累计签到{0}天", DataCenter.Instance.PlayerData.pSignDays));
        mBtnSign.gameObject.SetActive(!IsSignedToday());
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go != mBtnSign.gameObject)
        {
            Hide();
            return;
        }
        // This guard stops a second sign-in for the same day.
        if (IsSignedToday())
        {
            return;
        }
        DLPlayerData pd = DataCenter.Instance.PlayerData;
        pd.pSignDate = SingletonNoMono<TimeManager>.Instance.pNewDate.ToString(DATE_FORMAT);
        pd.pSignDays++;
        // The date and the count are saved together before the redraw hides the button.
        pd.SaveConfigData();
        RefreshUI();
    }
}
