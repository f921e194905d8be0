/*
 * Drives the heads-up display for endless mode. Each frame, Update reads distance and coins from
 * the game panel and runs four things: a countdown timer that leads to a slow-down and a reborn
 * panel, progress on the distance task, rank-overtake popups and the energy bar. Task callbacks
 * arrive through the ITaskCalNoise interface, registered in OnShow and removed in OnHide. While a
 * task-done effect plays, new tasks wait in a pending list until ReCheckTaskList releases them.
 * SetGamePanel must be called before the element is shown, because OnShow and Update both read
 * mGamePanel.
 */
using System.Collections;
using System.Collections.Generic;
using UGUI;
using UnityEngine;
using UnityEngine.UI;

public class CMUIEndlessInfo : UIElement, ITaskCalNoise
{
    /// <summary>
    /// Base countdown in seconds. It is also the smallest denominator the fill bar uses, so a timer
    /// below 15 seconds shows a partial bar.
    /// </summary>
    private const float STARTTIMEVALUE = 15f;
    private const string PATH = "Image/CM/CMGamePanel/{0}";

    private CMGamePanel mGamePanel;
    private List<TaskCalData> mListPendingTask = new List<TaskCalData>();
    /// <summary>
    /// The active distance-based task (type 5). Its progress is computed every frame in Update
    /// rather than pushed by the task manager.
    /// </summary>
    private TaskCalData mDisCalData;

    private UIText mTxtTask;
    /// <summary>
    /// True while the task-completed effect is playing. New tasks are queued instead of shown until
    /// ReCheckTaskList clears it.
    /// </summary>
    private bool mIsTaskDoneEft = false;
    private string mTaskDoneContent;

    private UIText mTxtDis;
    private UIText mTxtCoin;
    private UIImage mImgTimeFill;
    private UIText mTxtTime;
    /// <summary>
    /// Cap applied when time is added, so the timer never exceeds 30 seconds through
    /// ResetLimitTime.
    /// </summary>
    private float mMaxTime = 30f;
    private float mTotalTime;
    private float mTimer;
    private float mAudioTime;
    private UITweenColor mUIColorTime;
    private bool mIsDisplayReborn;
    /// <summary>
    /// Set once the timer hits zero and the character is put into game-over slow-down. It is
    /// cleared when time is restored or the reborn panel hides.
    /// </summary>
    private bool mIsCallSlowDown;
    /// <summary>
    /// Pool of hidden record popups, reused by DisplayRecord before it instantiates a new one.
    /// </summary>
    private Queue<GameObject> mListRecordRecycle = new Queue<GameObject>();
    /// <summary>
    /// Popups for "passed a rank". DealyHideRecord dequeues them in FIFO order two seconds after
    /// each is shown.
    /// </summary>
    private Queue<GameObject> mListRecordAchi = new Queue<GameObject>();
    /// <summary>
    /// Popups for "approaching a rank" that carry a live countdown. DisplayOverTake recycles them
    /// once the target is passed.
    /// </summary>
    private Queue<GameObject> mListRecordCount = new Queue<GameObject>();
    private GameObject mObjRecord;
    private int mRecordIndex;
    /// <summary>
    /// Rank of the next player to overtake. 0 means there is no one above, which turns off the
    /// record logic in Update.
    /// </summary>
    private int mTopRank;
    /// <summary>
    /// Distance recorded for mTopRank, which the current distance is compared against.
    /// </summary>
    private int mTopRecord;
    private int mCurRank;
    private bool mIsPlayBestRecord;
    private bool mIsPlayGetTopRecord;
    private bool mIsPlayDistanceRecord;
    private UIImage mImgBest;
    public int pTopRank
    {
        get { return mTopRank; }
    }
    private Text mTxtOverTake;

    private GameObject mObjEnergy;
    private UIImage mImgEnergyFill;
    private bool mIsPlayEnergy;
    private float mDisEnergy;
    private float mDisEnergyCount;
    private UIImage mImgCar;
    private UIText mTxtCar;

    protected override void OnCreate()
    {
        mTxtDis = GetElement<UIText>("TopRight/TxtDis");
        mTxtCoin = GetElement<UIText>("TopRight/Coin/TxtCoin");

        mTxtTask = GetElement<UIText>("TaskContent/TxtTask");

        mImgTimeFill = GetElement<UIImage>("TimeContent/ImgTimeFill");
        mTxtTime = GetElement<UIText>("TimeContent/TxtTime");
        mUIColorTime = mTxtTime.GetComponent<UITweenColor>();


        // Template popup that is kept inactive. Copies are placed under the same parent.
        mObjRecord = transform.FindChild("MiddleRight/Record/Item").gameObject;
        mObjRecord.SetActive(false);
        mImgBest = GetElement<UIImage>("MiddleRight/Record/ImgBest");

        mObjEnergy = transform.FindChild("TopLeft/EnergyContent").gameObject;
        mImgEnergyFill = GetElement<UIImage>("TopLeft/EnergyContent/Fill");
        mImgCar = GetElement<UIImage>("TopLeft/EnergyContent/ImgCar");
        mTxtCar = GetElement<UIText>("TopLeft/EnergyContent/ImgCar/Text");
    }

    public void SetGamePanel(CMGamePanel panel)
    {
        mGamePanel = panel;
    }

    protected override void OnShow()
    {
        base.OnShow();

        TaskCalManager.Instance.RegisterNotify(this);
        pd = RCPlayerData.Instance;

        ResetInfoData();
    }
    private RCPlayerData pd;
    protected override void OnHide()
    {
        base.OnHide();

        TaskCalManager.Instance.UnRegisterNotify(this);

        // Stops the delayed hide coroutines and the pending ReCheckTaskList invoke, so nothing
        // touches the popups after they are destroyed below.
        StopAllCoroutines();
        CancelInvoke();

        int i = 0;
        int max = 0;
        // The count is captured before the loop because Dequeue shrinks the queue while it
        // iterates.
        for (i = 0, max = mListRecordCount.Count; i < max; i++)
        {
            Destroy(mListRecordCount.Dequeue());
        }
        mListRecordCount.Clear();
        for (i = 0, max = mListRecordAchi.Count; i < max; i++)
        {
            Destroy(mListRecordAchi.Dequeue());
        }
        mListRecordAchi.Clear();
        for (i = 0, max = mListRecordRecycle.Count; i < max; i++)
        {
            Destroy(mListRecordRecycle.Dequeue());
        }
        mListRecordRecycle.Clear();
    }

    private void ResetInfoData()
    {
        mDisCalData = null;
        mTxtTask.SetText(string.Empty);
        mListPendingTask.Clear();
        mIsTaskDoneEft = false;
        mTaskDoneContent = string.Empty;

        mTxtDis.SetText("0");
        mTxtCoin.SetText("0");

        // Sets the timer to 15 s. If an online-activity bonus is pending, it adds 15 s (giving 30
        // s with a 30 s bar) and consumes the flag so it applies to one run only.
        ResetLimitTime(true, 16);
        if (MonoSingleton<ActivityOnlineCtl>.Instance.pTempPlusTime)
        {
            ResetLimitTime(false, STARTTIMEVALUE);
            MonoSingleton<ActivityOnlineCtl>.Instance.pTempPlusTime = false;
        }
        
        mIsCallSlowDown = false;

        mTopRank = 0;
        mTopRecord = 0;
        mCurRank = 0;
        mIsPlayBestRecord = false;
        mIsPlayGetTopRecord = false;
        mIsPlayDistanceRecord = false;
        mRecordIndex = 0;
        mImgBest.Hide();
        // Turns the player's current rank into the rank to chase. Rank 1 gives 0 (nothing to
        // chase), rank 150 gives 100 (ranks are capped at 100), and rank 7 gives 6.
        pd.GetRankTop20(out mCurRank);
        if (mCurRank == 1)
        {
            mTopRank = 0;
        }
        else if(mCurRank>100)
        {
            mTopRank = 100;
        }
        else
        {
            mTopRank = mCurRank - 1;
        }
        mTopRecord = pd.GetRankRecord(mTopRank);

        mObjEnergy.SetActive(false);
        mIsPlayEnergy = false;
        mDisEnergy = 0;
        mDisEnergyCount = 0;
    }

    /// <summary>
    /// With reset, restarts at 15 s. Otherwise it adds plusTime capped at 30, and the bar's total
    /// becomes the larger of the timer and 15. Example: 10 s + 16 gives 26 s, total 26, full bar. 5
    /// s + 5 gives 10 s, total 15, fill about 0.67.
    /// </summary>
    public void ResetLimitTime(bool reset = true,float plusTime = 16f)
    {
        if (reset)
        {
            mTotalTime =STARTTIMEVALUE;
            mTimer = mTotalTime;
            mImgTimeFill.image.fillAmount = 1;
            mTxtTime.SetText((int)mTimer);
        }
        else
        {
            mTimer += plusTime;
            if(mTimer>=mMaxTime)
            {
                mTimer = mMaxTime;
            }
            mTotalTime = (mTimer > STARTTIMEVALUE) ? mTimer : STARTTIMEVALUE;
            mImgTimeFill.image.fillAmount = mTimer / mTotalTime;
            mTxtTime.SetText((int)mTimer);
        }

        // Clears the low-time warning colour and sound and allows the reborn panel to be shown
        // again.
        mAudioTime = 0;
        mUIColorTime.enabled = false;
        mTxtTime.board.color = Color.white;
        mIsDisplayReborn = false;
    }
    public void ReduceTime()
    {
        float plus = Random.Range(1, 2);
        mTimer -= Mathf.Abs(plus);
        // Clamps at zero so Update's next frame goes straight to TimeOut.
        if (mTimer <= 0)
        {
            mTimer = 0;
        }
    }

    private void Update()
    {
        // Nothing is updated until a character exists.
        if (mGamePanel.pCharacter == null)
        {
            return;
        }

        mTxtCoin.SetText(mGamePanel.pCoin);
        mTxtDis.SetText((int)mGamePanel.pDistance);
        if (mDisCalData != null)
        {
            // Progress is the distance travelled since the task started. Example: a task taken at
            // distance 320 with a maximum of 500 shows 180 at distance 500 and finishes at 820.
            mDisCalData.TaskCurData = (int)mGamePanel.pDistance - mDisCalData.TaskOffsetData;
            if (mGamePanel.pDistance >= mDisCalData.TaskMaxData + mDisCalData.TaskOffsetData)
            {
                OnTaskFinishPoint(mDisCalData);
            }
            else
            {
                OnTaskCurPoint(mDisCalData);
            }
        }

        // The timer is frozen while the game panel's pIsNumCount is set.
        if (!mGamePanel.pIsNumCount)
        {
            if (mTimer > 0)
            {
                mTimer -= TimeManager.deltaTime;
                // Under 10 s it enables the colour tween and plays the warning sound once per
                // accumulated second.
                if (mTimer <= 10)
                {
                    if (!mUIColorTime.enabled)
                    {
                        mUIColorTime.enabled = true;
                    }

                    mAudioTime += TimeManager.deltaTime;
                    if (mAudioTime >= 1)
                    {
                        mAudioTime = 0;
                        SEHAudioManager.Instance.PlayAudio("Game_Time");
                    }
                }

                mImgTimeFill.image.fillAmount = mTimer / mTotalTime;
                mTxtTime.SetText((int)mTimer);

                //慢到0停止，重置速度
                if (mIsCallSlowDown)
                {
                    mIsCallSlowDown = false;
                    mGamePanel.HideEffect("EUI_GameP_17");
                    mGamePanel.pCharacter.SetGameOver(false);
                }
            }
            else
            {
                TimeOut();
            }
        }

        // The best-distance badge shows once per run, for 3 s, when a non-zero stored best is
        // exceeded.
        if (!mIsPlayBestRecord && pd.pBestEndlessDis !=0)
        {
            if(mGamePanel.pDistance> pd.pBestEndlessDis)
            {
                mIsPlayBestRecord = true;
                mImgBest.Show();
                StartCoroutine(DealyHideBestRecord());
            }
        }

        if (mTopRank != 0)
        {
            // DisplayOverTake runs first, so the countdown popup is recycled on the frame the
            // target is passed.
            DisplayOverTake();
            if (!mIsPlayDistanceRecord)
            {
                // Within 1000 units of the target it shows the countdown popup (type 0). After
                // passing, it shows the achieved popup (type 1) and moves on to the next rank.
                // Both flags are only reset by DealyHideRecord, so the next approach waits at
                // least 2 s.
                if (mTopRecord - mGamePanel.pDistance <= 1000)
                {
                    mIsPlayDistanceRecord = true;
                    DisplayRecord(mTopRank.ToString(), 0);
                }
            }
            else if (!mIsPlayGetTopRecord)
            {
                if (mGamePanel.pDistance > mTopRecord)
                {
                    mIsPlayGetTopRecord = true;
                    DisplayRecord(mTopRank.ToString(), 1);

                    mTopRank--;
                    if (mTopRank > 0)
                    {
                        // At rank 0 the record is left as is, and the mTopRank != 0 check stops
                        // further popups.
                        mTopRecord = pd.GetRankRecord(mTopRank);
                    }
                }
            }
        }

        if (mIsPlayEnergy)
        {
            // Fill is the fraction of the energy distance covered since it started. Example: dis
            // 200 started at 1000; at distance 1050 the fill is 0.25, the car sits a quarter of
            // the way along the bar and the text shows 150.
            mImgEnergyFill.image.fillAmount = (mGamePanel.pDistance - mDisEnergyCount) / mDisEnergy;
            Vector2 anchor = mImgCar.rectTransform.anchoredPosition;
            anchor.x = mImgEnergyFill.image.fillAmount * mImgEnergyFill.rectTransform.sizeDelta.x;
            mImgCar.rectTransform.anchoredPosition = anchor;

            // Remaining distance, clamped to 0 once passed.
            int value = (int)(mDisEnergy - (mGamePanel.pDistance - mDisEnergyCount));
            mTxtCar.SetText(value < 0 ? 0 : value);
        }
    }

    /// <summary>
    /// Runs every frame while the timer is zero. The game-over slow-down and effect start once.
    /// When the character has fully stopped, the sound plays and the reborn panel is scheduled
    /// once.
    /// </summary>
    private void TimeOut()
    {
        if (!mIsCallSlowDown)
        {
            mIsCallSlowDown = true;
            mGamePanel.pCharacter.SetGameOver(true);
            mGamePanel.PlayEffect("EUI_GameP_17");
        }

        if (mGamePanel.pCharacter.pController.velocity.magnitude <= 0 && !mIsDisplayReborn)
        {
            SEHAudioManager.Instance.PlayAudio("Game_TimeOut");
            mIsDisplayReborn = true;
            StartCoroutine(DealyDisplay());
        }
    }

    IEnumerator DealyDisplay()
    {
        yield return new WaitForSeconds(1);
        CMRebornPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CMRebornPanel>();
        if (panel != null)
        {
            // When the reborn panel hides, both flags are cleared, so TimeOut can start again if
            // the timer is still at zero.
            panel.pHideAction = (flag) =>
            {
                mIsCallSlowDown = false;
                mIsDisplayReborn = false;
            };
            panel.Show();
        }
    }

    #region 游戏中断时，同步的任务信息

    /// <summary>
    /// Formats the configured task text with "current/max".
    /// </summary>
    private void CommonTaskUI(TaskCalData taskData)
    {
        string content = ConfigDataT<CMEndlessTaskData>.dataMap[taskData.TaskTypeID].pContent;
        mTxtTask.SetText(string.Format(content, "" + taskData.TaskCurData + "/" + taskData.TaskMaxData));
    }
    #endregion

    #region 任务接口

    public void OnTaskInitPoint(TaskCalData taskData)
    {
        Debug.Log("Task id=" + taskData.TaskTypeID + "     Max=" + taskData.TaskMaxData);
        // Unknown task IDs are logged and ignored.
        if (! ConfigDataT<CMEndlessTaskData>.dataMap.ContainsKey(taskData.TaskTypeID))
        {
            Debug.LogError("存在该任务信息，Id=" + taskData.TaskTypeID);
            return;
        }

        if (mIsTaskDoneEft)
        {
            mListPendingTask.Add(taskData);
        }
        else
        {
            // Type 5 is tracked by distance. The current distance is stored as the offset, so
            // progress starts at 0.
            if (taskData.TaskTypeID == 5)
            {
                mDisCalData = taskData;
                mDisCalData.TaskOffsetData = (int)mGamePanel.pDistance;
            }
            CommonTaskUI(taskData);
        }
    }

    public void OnTaskFinishPoint(TaskCalData taskData)
    {
        if (!ConfigDataT<CMEndlessTaskData>.dataMap.ContainsKey(taskData.TaskTypeID))
        {
            Debug.LogError("存在该任务信息，Id=" + taskData.TaskTypeID);
            return;
        }

        // Clears the distance task so Update stops tracking and cannot report its completion a
        // second time.
        if (mDisCalData != null)
        {
            mDisCalData = null;
        }

        mGamePanel.pTaskCount++;

        // The reward is looked up by the task's target value, falling back to the first configured
        // entry. The entry is "id*amount". If the id equals the coin ID, the amount goes to task
        // coins; any other id goes to diamonds.
        Dictionary<int, string> targetNum = ConfigDataT<CMEndlessTaskData>.dataMap[taskData.TaskTypeID].pTargetNum;
        string value = string.Empty;
        if (targetNum.ContainsKey(taskData.TaskMaxData))
        {
            value = targetNum[taskData.TaskMaxData];
        }
        else
        {
            foreach (var item in targetNum)
            {
                value = item.Value;
                break;
            }
        }
        string[] vArr = value.Split(new[] { '*' });
        if (int.Parse(vArr[0]) == (int)EGlobalPropID.Coin)
        {
            mGamePanel.pTaskCoin += int.Parse(vArr[1]);
            mTaskDoneContent = vArr[1] + "金币";
        }
        else
        {
            mGamePanel.pTaskDiamond += int.Parse(vArr[1]);
            mTaskDoneContent = vArr[1] + "钻石";
        }
        Debug.Log(mGamePanel.pTaskCoin + "   " + mGamePanel.pTaskDiamond);

        string content = ConfigDataT<CMEndlessTaskData>.dataMap[taskData.TaskTypeID].pContent;
        // Shows the task as fully complete ("max/max") while the completion effect plays.
        mTxtTask.SetText(string.Format(content, "" + taskData.TaskMaxData + "/" + taskData.TaskMaxData));
        mGamePanel.PlayEffect("EUI_GameP_15");
    }

    /// <summary>
    /// Called with true when the done effect starts, which blocks new tasks. Called with false when
    /// it ends: the reward text is shown, and after 1 s ReCheckTaskList releases the next pending
    /// task.
    /// </summary>
    public void DisplayUITaskDone(bool isEftPlay)
    {
        if (isEftPlay)
        {
            mIsTaskDoneEft = true;
        }
        else
        {
            mTxtTask.SetText(string.Format("完成任务奖励{0}", mTaskDoneContent));
            Invoke("ReCheckTaskList", 1);
        }
    }

    private void ReCheckTaskList()
    {
        mIsTaskDoneEft = false;
        mTxtTask.SetText(string.Empty);
        if (mListPendingTask.Count > 0)
        {
            // Only one pending task is released per call, through OnTaskInitPoint, which shows it
            // now that the done flag is cleared.
            TaskCalData tmpData = mListPendingTask[0];
            mListPendingTask.Remove(tmpData);
            OnTaskInitPoint(tmpData);
        }
    }
    public void OnTaskCurPoint(TaskCalData taskData)
    {
        if (!ConfigDataT<CMEndlessTaskData>.dataMap.ContainsKey(taskData.TaskTypeID))
        {
            Debug.LogError("存在该任务信息，Id=" + taskData.TaskTypeID);
            return;
        }

        // Progress updates are dropped while the done effect or reward text is on screen.
        if (mIsTaskDoneEft)
        {
            return;
        }

        CommonTaskUI(taskData);
    }

    public void OnTaskInitListPoint(List<TaskCalData> taskDataList)
    {
    }

    public void OnTaskHide()
    {
    }

    public void OnTaskRestore()
    {
    }

    public void OnTaskClean()
    {
    }
    #endregion

    #region 排名提示

    /// <summary>
    /// Type 0 is the "approaching" popup with a live countdown. Type 1 is the "passed" popup, which
    /// hides after 2 s. The child at index type is the only child activated, and the sprite is
    /// chosen to match.
    /// </summary>
    private void DisplayRecord(string text, int type)
    {
        GameObject tmpObj = null;
        if (mListRecordRecycle.Count > 0)
        {
            tmpObj = mListRecordRecycle.Dequeue();
        }
        else
        {
            tmpObj = Instantiate(mObjRecord, mObjRecord.transform.parent);
        }

        for (int i = 0, max = tmpObj.transform.childCount; i < max; i++)
        {
            tmpObj.transform.GetChild(i).gameObject.SetActive(type == i);
        }

        tmpObj.GetComponent<Image>().overrideSprite = ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH,type==0?"zbcywj":"cywj"));
        tmpObj.transform.GetChild(type).GetComponent<Text>().text = text;
        tmpObj.SetActive(true);
        // A running index gives each popup a unique name.
        tmpObj.name = "Item" + (mRecordIndex++);
        if (type == 0)
        {
            GameObject over=tmpObj.transform.FindChild("OverTake").gameObject;
            over.SetActive(true);
            // Only the latest countdown popup's text is updated by DisplayOverTake.
            mTxtOverTake = over.GetComponentInChildren<Text>();
            mListRecordCount.Enqueue(tmpObj);
        }
        else
        {
            tmpObj.transform.FindChild("EUI_GameP_22").gameObject.SetActive(true);
            mListRecordAchi.Enqueue(tmpObj);
            StartCoroutine(DealyHideRecord());
        }
    }

    IEnumerator DealyHideRecord()
    {
        yield return new WaitForSeconds(2);
        GameObject tmpObj = mListRecordAchi.Dequeue();
        tmpObj.transform.FindChild("EUI_GameP_22").gameObject.SetActive(false);
        tmpObj.SetActive(false);
        mListRecordRecycle.Enqueue(tmpObj);
        mIsPlayDistanceRecord = false;
        mIsPlayGetTopRecord = false;
    }

    IEnumerator DealyHideBestRecord()
    {
        yield return new WaitForSeconds(3);
        mImgBest.Hide();
    }

    /// <summary>
    /// Updates the remaining distance to the rank target. At 0 or below it recycles the oldest
    /// countdown popup and stops updating.
    /// </summary>
    private void DisplayOverTake()
    {
        if (mTxtOverTake == null)
        {
            return;
        }

        int value = mTopRecord - (int)mGamePanel.pDistance;
        if (value <= 0)
        {
            GameObject tmpObj = mListRecordCount.Dequeue();
            tmpObj.SetActive(false);
            mListRecordRecycle.Enqueue(tmpObj);
            mTxtOverTake = null;
            return;
        }

        mTxtOverTake.text = value.ToString();
    }
    #endregion

    #region 能量

    /// <summary>
    /// Starts the energy bar over dis units from the current distance. A zero distance is ignored
    /// entirely, and the bar state is left unchanged. Passing false plays the completion effect and
    /// stops the per-frame updates.
    /// </summary>
    public void DisplayEnergyTip(bool isPlay, float dis = 0)
    {
        if (isPlay)
        {
            if (dis == 0)
            {
                return;
            }

            mObjEnergy.SetActive(true);
            mDisEnergy = dis;
            mDisEnergyCount = mGamePanel.pDistance;
        }
        else
        {
            mGamePanel.PlayEffect("EUI_GameP_18");
        }
        mIsPlayEnergy = isPlay;
    }

    IEnumerator DealyHideObjEnergy()
    {
        yield return new WaitForSeconds(0);
    }
    #endregion
}
