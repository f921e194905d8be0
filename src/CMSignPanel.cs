/*
 * Sets the icons and amounts of the seven days once on creation. On each show it marks the signed
 * days and today, using pSignCount and whether IsCanSign allows a sign-in. Signing gives the day's
 * award, advances the count, records today's date from TimeManager, saves, shows the get panel and
 * redraws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 签到: a seven-day cycle of daily awards; one sign-in a calendar day (RCPlayerData.IsCanSign)
/// takes the next day's award. The hide action runs once when the panel closes.
/// </summary>
public class CMSignPanel : UIBoxBase
{
    private const string GETPATH = "Image/CM/CMGetPanel/{0}";

    /// <summary>
    /// The award of each day of the cycle, "itemId|amount".
    /// </summary>
    private readonly string[] mSignAward = { "20004|200", "20004|300", "20006|5", "20004|500", "20005|5", "20004|800", "20005|10" };

    private QQKPUIButton mBtnClose;
    private QQKPUIButton mBtnSign;
    private List<UIElement> mListDay = new List<UIElement>();
    private Action<bool> mHideAction;
    private RCPlayerData pd;

    public void SetHideAction(Action<bool> action)
    {
        mHideAction = action;
    }

    protected override void OnCreate()
    {
        mBtnClose = GetElement<QQKPUIButton>("Content/CloseContent/BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);
        mBtnSign = GetElement<QQKPUIButton>("Content/BtnSign");
        mBtnSign.OnBindEventClick(OnButtonClick);
        // Day objects are found as Day1 to Day7, so the prefab needs one per award entry.
        for (int i = 0; i < mSignAward.Length; i++)
        {
            UIElement day = GetElement<UIElement>("Content/Days/Day" + (i + 1));
            string[] award = mSignAward[i].Split('|');
            day.GetElement<UIImage>("Icon").SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(GETPATH, award[0])));
            day.GetElement<UIText>("Num").SetText("x" + award[1]);
            mListDay.Add(day);
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        pd = RCPlayerData.Instance;
        RefreshUI();
    }

    protected override void OnHide()
    {
        base.OnHide();
        if (mHideAction != null)
        {
            Action<bool> action = mHideAction;
            // The action is cleared before it is called, so it runs once even if the panel is
            // hidden again. It gets true whether or not the player signed.
            mHideAction = null;
            action(true);
        }
    }

    private void RefreshUI()
    {
        bool isCanSign = pd.IsCanSign();
        // Days before the cycle's next one are signed; the next one is today's while it can be taken.
        int signed = pd.pSignCount % mSignAward.Length;
        for (int i = 0; i < mListDay.Count; i++)
        {
            mListDay[i].transform.FindChild("Done").gameObject.SetActive(i < signed);
            mListDay[i].transform.FindChild("Today").gameObject.SetActive(isCanSign && i == signed);
        }
        if (isCanSign)
        {
            mBtnSign.Show();
        }
        else
        {
            mBtnSign.Hide();
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnClose.gameObject)
        {
            Hide();
        }
        else if (go == mBtnSign.gameObject && pd.IsCanSign())
        {
            // IsCanSign is checked again on click, so a second press after signing does nothing.
            // The award uses the same index as the Today mark.
            string[] award = mSignAward[pd.pSignCount % mSignAward.Length].Split('|');
            int id = int.Parse(award[0]);
            int num = int.Parse(award[1]);
            pd.AddAll(id, num);
            pd.pSignCount++;
            pd.pPreSignDate = TimeManager.Instance.pNewDate.ToString();
            // The count and the date are both changed before Save, so they are written together.
            pd.Save();
            SingletonNoMono<RCUILogic>.Instance.SetPlayerData(pd);
            Dictionary<int, int> dict = new Dictionary<int, int>();
            dict.Add(id, num);
            new ShowGetPanel().Init(dict, string.Empty, "Title");
            RefreshUI();
        }
    }
}
