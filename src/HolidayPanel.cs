/*
 * Builds one row per entry of ActivityOnlineCtl.pHolidayGameAward when the panel is created. On
 * each show it resets the holiday data if the saved task date is not today and sets task 3's
 * target to the last entry's race count. RefreshUI reads task 3's count and, for each row, shows
 * progress capped at that row's need, the get button once it is reached and unclaimed, and the
 * done mark once claimed. A click finds its row from the button's parent, marks the award, adds
 * the item and saves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 节日活动: races played today (holiday task 3, counted at each race's end) earn the awards of
/// ActivityOnlineCtl.pHolidayGameAward ("races|itemId|amount"), each claimed once a day (award id =
/// its place in that list + 1). The holiday lists start over on a new day.
/// </summary>
public class HolidayPanel : UIBoxBase
{
    private const int TASKID = 3;
    /// <summary>
    /// The award's item id fills {0}, so item 101 loads Image/CM/CMGetPanel/101.
    /// </summary>
    private const string GETPATH = "Image/CM/CMGetPanel/{0}";

    private QQKPUIButton mBtnClose;
    private GameObject mObjOrigin;
    private List<UIElement> mListItem = new List<UIElement>();
    private string[] mAwards;
    private RCPlayerData pd;

    protected override void OnCreate()
    {
        mBtnClose = GetElement<QQKPUIButton>("Content/CloseContent/BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);
        mObjOrigin = transform.FindChild("Content/ScrollView/Viewport/Content/Item").gameObject;
        mObjOrigin.SetActive(false);
        mAwards = MonoSingleton<ActivityOnlineCtl>.Instance.pHolidayGameAward;
        for (int i = 0; i < mAwards.Length; i++)
        {
            UIElement item = AddElement<UIElement>(mObjOrigin, "Item" + i);
            item.GetElement<QQKPUIButton>("BtnGet").OnBindEventClick(OnButtonClick);
            // Each entry splits on '|' into race count, item id and amount.
            string[] award = mAwards[i].Split('|');
            item.GetElement<UIImage>("Icon").SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(GETPATH, award[1])));
            item.GetElement<UIText>("TxtNum").SetText("x" + award[2]);
            item.Show();
            mListItem.Add(item);
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        pd = RCPlayerData.Instance;
        DateTime newDate = TimeManager.Instance.pNewDate;
        // The date saved with newDate.ToString() is parsed back, and only the date parts are
        // compared, so a change within the same day keeps the data.
        if (string.IsNullOrEmpty(pd.pHolidayTaskDate) || DateTime.Parse(pd.pHolidayTaskDate).Date != newDate.Date)
        {
            pd.ResetHolidayInfo();
            // Only the last entry's race count becomes the target: for entries "3|…", "5|…",
            // "10|…" the target is 10.
            pd.SetHolidayTaskTarget(TASKID, int.Parse(mAwards[mAwards.Length - 1].Split('|')[0]));
            pd.pHolidayTaskDate = newDate.ToString();
            pd.Save();
        }
        RefreshUI();
    }

    private void RefreshUI()
    {
        int cur, target;
        pd.GetHolidayTaskCurTarget(TASKID, out cur, out target);
        for (int i = 0; i < mListItem.Count; i++)
        {
            int need = int.Parse(mAwards[i].Split('|')[0]);
            bool isGet = pd.GetHolidayAward(i + 1);
            // With cur 7 and need 5, the row reads 5/5, and its button shows unless award 1 is
            // already claimed.
            mListItem[i].GetElement<UIText>("TxtProgress").SetText(Mathf.Min(cur, need) + "/" + need);
            mListItem[i].GetElement<QQKPUIButton>("BtnGet").gameObject.SetActive(!isGet && cur >= need);
            mListItem[i].GetElement<UIImage>("ImgDone").gameObject.SetActive(isGet);
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnClose.gameObject)
        {
            Hide();
            return;
        }
        // Each BtnGet's parent is its row, so the row index comes from the transform, and -1 means
        // the click came from elsewhere.
        int index = mListItem.FindIndex(item => go.transform.parent == item.transform);
        if (index < 0 || pd.GetHolidayAward(index + 1))
        {
            return;
        }
        string[] award = mAwards[index].Split('|');
        // The claim is marked before the item is added, and the check above stops a second claim
        // of the same award.
        pd.SetHolidayAward(index + 1);
        pd.AddAll(int.Parse(award[1]), int.Parse(award[2]));
        pd.Save();
        SingletonNoMono<RCUILogic>.Instance.SetPlayerData(pd);
        RefreshUI();
    }
}
