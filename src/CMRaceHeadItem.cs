/*
 * Drives a UI head icon that shows the AI racer relative to the player, fading it in and sliding
 * it sideways between five lane x positions in mRoadPosID. Each FixedUpdate checks whether the
 * player is ahead of the AI and how far, then switches the icon among None, Show and Move through
 * SetHeadStatue. In Move, a UITweenPosition carries the icon, its finish callbacks chain the next
 * tween, and mIsAddFinishEvent marks one as pending. Create must run before Start, whose reset
 * uses the tween and image Create fetches.
 */
using UnityEngine;
using UnityEngine.UI;

public class CMRaceHeadItem : MonoBehaviour {
    /// <summary>
    /// Lane x positions indexed 0 to 4 by road position IDs, read once when the component is
    /// constructed.
    /// </summary>
    private float[] mRoadPosID = SingletonNoMono<MainSceneDef>.Instance.pRoadPosID;

    private ERaceHeadStatue mERaceHeadStatue;
    private UGUI.UITweenPosition mUIPos;
    /// <summary>
    /// Half-width of the random jitter added to tween targets, giving up to 200 units either side
    /// of the base x.
    /// </summary>
    private float mMoveOffset = 200;

    private Transform mTransform;
    private RectTransform mRectTrans;

    private Image mImgHead;
    private SEHPlayer mPlayer;
    private SEHAIPlayer mAIPlayer;

    private Color mRealColor = new Color(1, 1, 1, 1);
    private Color mHideColor = new Color(1, 1, 1, 0);
    private bool mIsColor;
    /// <summary>
    /// Set while a tween with a finish callback is pending; new tweens start only when it is clear,
    /// unless SpecificMove is told to restart immediately.
    /// </summary>
    private bool mIsAddFinishEvent;

    public void Create(SEHPlayer player, SEHAIPlayer curAI)
    {
        mTransform = transform;
        mRectTrans = mTransform.GetComponent<RectTransform>();
        mUIPos = GetComponent<UGUI.UITweenPosition>();
        mUIPos.enabled = false;
        mImgHead = GetComponent<Image>();
        mPlayer = player;
        mAIPlayer = curAI;
    }

    void Start()
    {
        SetHeadStatue(ERaceHeadStatue.None);
    }

    void FixedUpdate()
    {
        if (mPlayer == null || mAIPlayer == null)
            return;

        if (mERaceHeadStatue == ERaceHeadStatue.Stop)
            return;

        // A positive dot of the AI's forward with the unit direction from AI to player means the
        // player is ahead of the AI.
        var subVec = (mPlayer.transform.position - mAIPlayer.transform.position).normalized;
        float ret = Vector3.Dot(mAIPlayer.transform.forward, subVec);

        if (ret > 0)
        {
            var length = Vector3.Distance(mAIPlayer.transform.position, mPlayer.transform.position);
            // Bands: 20 to 50 shows the icon once at the AI's lane, above 50 keeps it moving,
            // under 10 hides it, and 10 to 20 leaves the state unchanged.
            if (length >= 20 && length <= 50)
            {
                if (mERaceHeadStatue != ERaceHeadStatue.Move)
                {
                    SetHeadStatue(ERaceHeadStatue.Show);
                }
            }
            else if (length > 50 && length <= 100)
            {
                // Opacity grows with distance, e.g. 75 units gives alpha 0.75.
                mImgHead.color = new Color(1, 1, 1, length / 100);
                if (mERaceHeadStatue != ERaceHeadStatue.Move)
                {
                    SetHeadStatue(ERaceHeadStatue.Move);
                }
            }
            else if (length > 100)
            {
                mImgHead.color = mRealColor;
                if (mERaceHeadStatue != ERaceHeadStatue.Move)
                {
                    SetHeadStatue(ERaceHeadStatue.Move);
                }
            }
            else if (length < 10)
            {
                if (mERaceHeadStatue != ERaceHeadStatue.None)
                {
                    SetHeadStatue(ERaceHeadStatue.None);
                }
            }
        }
        else
        {
            // With the player not ahead, the icon is hidden and its tweens stopped.
            if (mERaceHeadStatue != ERaceHeadStatue.None)
            {
                SetHeadStatue(ERaceHeadStatue.None);
            }
        }

        CheckPlayRoadID();
    }

    private void CheckPlayRoadID()
    {
        if (mERaceHeadStatue == ERaceHeadStatue.Move)
        {
            // Steers by the player's lane; Random.Range with int bounds excludes the upper bound,
            // so lane 0 picks lanes 1 to 4 and lane 4 picks lanes 0 to 3.
            int curRainbowLvl = mPlayer.pCurRoadPosID;
            switch (curRainbowLvl)
            {
                case 0://红色
                    {
                        int randRoadId = Random.Range(1, 5);
                        // Restarts at once when both the icon and its tween target are left of
                        // lane 2; while that holds, a fresh random tween replaces the old one each
                        // fixed step.
                        bool isImmediately = mRectTrans.anchoredPosition.x < mRoadPosID[2] && mUIPos.to.x < mRoadPosID[2];
                        SpecificMove(randRoadId, isImmediately);
                    }
                    break;
                case 1://橙色
                    {
                        int randRoadId = Random.Range(0, 5);
                        bool isImmediately = mRectTrans.anchoredPosition.x < mRoadPosID[1] && mUIPos.to.x < mRoadPosID[1];
                        SpecificMove(randRoadId, isImmediately);
                    }
                    break;
                case 2://蓝色
                    {
                        CommonMove();
                    }
                    break;
                case 3://紫色
                    {
                        int randRoadId = Random.Range(0, 5);
                        bool isImmediately = mRectTrans.anchoredPosition.x > mRoadPosID[3] && mUIPos.to.x > mRoadPosID[3];
                        SpecificMove(randRoadId, isImmediately);
                    }
                    break;
                case 4://青色
                    {
                        int randRoadId = Random.Range(0, 4);
                        bool isImmediately = mRectTrans.anchoredPosition.x > mRoadPosID[2] && mUIPos.to.x > mRoadPosID[2];
                        SpecificMove(randRoadId, isImmediately);
                    }
                    break;
            }

        }
    }

    public void SetHeadStatue(ERaceHeadStatue type)
    {
        mERaceHeadStatue = type;
        switch (type)
        {
            case ERaceHeadStatue.None:
            case ERaceHeadStatue.Stop:
                ResetInfoData();
                break;
            case ERaceHeadStatue.Show:
                mImgHead.color = new Color(1, 1, 1, 0.5f);
                // Snaps the icon to the AI's lane x, jittered by up to 5 units, before it starts
                // moving.
                float posX = mRoadPosID[mAIPlayer.pCurRoadPosID];
                posX += UnityEngine.Random.Range(-5f, 5f);
                var tempPos = mRectTrans.anchoredPosition;
                tempPos.x = posX;
                mRectTrans.anchoredPosition = tempPos;

                // Show passes straight into Move within this call, so FixedUpdate never observes
                // Show.
                SetHeadStatue(ERaceHeadStatue.Move);
                break;
            case ERaceHeadStatue.Destroy:
                Destroy(mTransform.gameObject);
                break;
            case ERaceHeadStatue.Move:
                CommonMove();
                break;
        }
    }

    private void ResetInfoData()
    {
        // Dropping the finish callbacks keeps the move chain from restarting after the tween is
        // disabled.
        mUIPos.RemoveAllOnFinished();
        mUIPos.enabled = false;
        //图片变透明
        mImgHead.color = mHideColor;
        mIsColor = false;
        mIsAddFinishEvent = false;
    }

    private void CommonMove()
    {
        if (!mIsAddFinishEvent)
        {
            mIsAddFinishEvent = true;
            mUIPos.from = mRectTrans.anchoredPosition;
            var tempPos = mRectTrans.anchoredPosition;
            tempPos.x += UnityEngine.Random.Range(-mMoveOffset, mMoveOffset);
            // A target at or past lane 0's x is pulled back to lane 1's, and one at or past lane
            // 4's to lane 3's.
            if (tempPos.x <= mRoadPosID[0])
                tempPos.x = mRoadPosID[1];
            else if (tempPos.x >= mRoadPosID[4])
                tempPos.x = mRoadPosID[3];
            mUIPos.to = tempPos;
            mUIPos.duration = UnityEngine.Random.Range(1f, 3f);
            mUIPos.AddOnFinished(CommonMoveFinish);
            mUIPos.enabled = true;
            mUIPos.ResetToBeginning();
        }
    }

    private void CommonMoveFinish(UGUI.UITweenerBase ui)
    {
        ui.RemoveAllOnFinished();
        mIsAddFinishEvent = false;
        // Clearing the flag and calling CommonMove at once starts the next drift, so the icon
        // wanders until a reset removes this callback.
        CommonMove();
    }

    private void SpecificMove(int roadPosId, bool isImmediately = false)
    {
        // CommonMove and both finish handlers set the flag again in the same call, so in Move it
        // is set whenever this runs and a lane-targeted tween starts only when isImmediately
        // holds.
        if (!mIsAddFinishEvent || isImmediately)
        {
            mIsAddFinishEvent = true;
            // Removing callbacks first keeps the interrupted tween's finish handler from also
            // firing.
            mUIPos.RemoveAllOnFinished();
            mUIPos.from = mRectTrans.anchoredPosition;
            float posX = mRoadPosID[roadPosId];
            posX += UnityEngine.Random.Range(-mMoveOffset, mMoveOffset);
            var tempPos = mRectTrans.anchoredPosition;
            tempPos.x = posX;
            mUIPos.duration = UnityEngine.Random.Range(1f, 3f);
            mUIPos.to = tempPos;
            mUIPos.enabled = true;
            mUIPos.ResetToBeginning();
            mUIPos.AddOnFinished(SpecificFinish);
        }
    }

    private void SpecificFinish(UGUI.UITweenerBase ui)
    {
        ui.RemoveAllOnFinished();
        mIsAddFinishEvent = false;
        // Returning to Move hands the icon to CommonMove's random drift from the reached position.
        SetHeadStatue(ERaceHeadStatue.Move);
    }
}
