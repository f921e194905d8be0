/*
 * Refreshes the day's tasks on each show and draws one row per current task, creating rows from a
 * hidden template as needed and hiding any extra ones. A row shows the capped progress and the
 * award. It also shows either the claim button, when the target is reached and the award not yet
 * taken, or the done mark. Claiming marks the task finished, adds the award, saves and redraws.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 每日任务: the day's five tasks (RCPlayerData, renewed each day). Task id n counts the day counter
/// 30000 + n (EGlobalResetDayInfo) up to its target; a reached task's award ("itemId*amount" in
/// CMTaskData.pTargetNum for that target) is claimed once.
/// </summary>
public class CMTaskPanel : UIBoxBase
{
    private const string PATH = "Image/CM/CMTaskPanel/{0}";
    private const string GETPATH = "Image/CM/CMGetPanel/{0}";

    private QQKPUIButton mBtnClose;
    private GameObject mObjOrigin;
    private List<UIElement> mListItem = new List<UIElement>();
    private RCPlayerData pd;

    protected override void OnCreate()
    {
        mBtnClose = GetElement<QQKPUIButton>("Content/CloseContent/BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);
        mObjOrigin = transform.FindChild("Content/ScrollView/Viewport/Content/Item").gameObject;
        mObjOrigin.SetActive(false);
    }

    protected override void OnShow()
    {
        base.OnShow();
        pd = RCPlayerData.Instance;
        pd.RefreshTask();
        RefreshUI();
    }

    private void RefreshUI()
    {
        List<int> listTask = pd.pListCurTaskID;
        for (int i = 0; i < listTask.Count; i++)
        {
            // Rows are pooled: a new row is made only when the task list has grown past the
            // existing rows, and later shows reuse them.
            if (i == mListItem.Count)
            {
                UIElement newItem = AddElement<UIElement>(mObjOrigin, "Item" + i);
                newItem.GetElement<QQKPUIButton>("BtnGet").OnBindEventClick(OnButtonClick);
                mListItem.Add(newItem);
            }
            UIElement item = mListItem[i];
            int id = listTask[i];
            int target = pd.GetTaskTarget(id);
            // Progress is capped at the target, so a counter of 7 for a target of 5 reads 5/5.
            int cur = Mathf.Min(pd.GetResetInfo(30000 + id), target);
            string[] award = GetAward(id).Split('*');
            bool isFinish = pd.GetTaskFinish(id);
            item.GetElement<UIImage>("Icon").SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, id)));
            item.GetElement<UIText>("TxtProgress").SetText(cur + "/" + target);
            item.GetElement<UIImage>("Award/Icon").SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(GETPATH, award[0])));
            item.GetElement<UIText>("Award/TxtNum").SetText(award[1]);
            item.GetElement<QQKPUIButton>("BtnGet").gameObject.SetActive(!isFinish && cur >= target);
            item.GetElement<UIImage>("ImgDone").gameObject.SetActive(isFinish);
            item.Show();
        }
        for (int i = listTask.Count; i < mListItem.Count; i++)
        {
            mListItem[i].Hide();
        }
    }

    private string GetAward(int id)
    {
        // The award is looked up by the task's target. A target of 5, for example, reads
        // pTargetNum[5], which gives "itemId*amount".
        return ConfigDataT<CMTaskData>.dataMap[id].pTargetNum[pd.GetTaskTarget(id)].ToString();
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnClose.gameObject)
        {
            Hide();
            return;
        }
        // The claim button must be a direct child of its row, because the row is found from the
        // clicked button's parent. The row's position is the task's position in pListCurTaskID,
        // the same order RefreshUI draws in.
        int index = mListItem.FindIndex(item => go.transform.parent == item.transform);
        if (index < 0)
        {
            return;
        }
        int id = pd.pListCurTaskID[index];
        string[] award = GetAward(id).Split('*');
        // A claim can only come through the visible button, which RefreshUI shows only for
        // reached, unclaimed tasks.
        pd.SetTaskFinish(id);
        pd.AddAll(int.Parse(award[0]), int.Parse(award[1]));
        pd.Save();
        SingletonNoMono<RCUILogic>.Instance.SetPlayerData(pd);
        RefreshUI();
    }
}
