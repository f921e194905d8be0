/*
 * Drives the end-of-game result screen. On show it quiets game audio and copies the finished run's
 * coins, diamonds, distance and pass flag from the game panel. It turns these into rewards and
 * daily stats saved in the player data, then shows the one result view matching the game type and
 * reports the result through SystemCaller. The views read the totals through the public getters
 * and, when their sequence ends, call back into ActiveEndAction, which opens a gift list and then
 * possibly the official-account page.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CMVictoryPanel : UIBoxBase
{
    #region 成员变量
    #region 数据
    // 用于界面显示
    private int mCoin;
    /// <summary>
    /// Total coins for this run: the game panel's coins and task coins plus mStarAward, plus the
    /// distance and task bonuses in endless mode. The fruit view counts up to this value.
    /// </summary>
    public int pCoin { get { return mCoin; } }
    /// <summary>
    /// Coin bonus taken from the level's pass reward list, chosen by result in CulDayInfoData.
    /// </summary>
    private int mStarAward;
    public int pStarAward { get { return mStarAward; } }
    private int mDiamond;
    public int pDiamond { get { return mDiamond; } }

    private int mTaskCoin;
    public int pTaskCoin { get { return mTaskCoin; } }

    // 是否水果拳闯关成功
    private bool mIsFruitPass;
    public bool pIsFruitPass { get { return mIsFruitPass; } }
    // 记录跑酷游戏内跑的里程
    private int mDistance;
    public int pDistance { get { return mDistance; } }
    // 记录actd里某些信息
    private bool mIsRankUp;
    public bool pIsRankUp { get { return mIsRankUp; } }
    private int mLastRank;
    public int pLastRank { get { return mLastRank; } }
    private int mNewRank;
    public int pNewRank { get { return mNewRank; } }


    #endregion

    private EGameType mEGameType;

    private CMUIFruitVic mCMUIFruitVic;
    private CMUIRaceVic mCMUIRaceVic;
    private CMUIEndlessVic mCMUIEndlessVic;


    // act
    private RCPlayerData pd;
    private CMGamePanel mGamePanel;
    private Transform mTransEffect;
    #endregion

    #region 基本方法
    protected override void OnCreate()
    {
        // Each view gets this panel as its data source, an end callback leading to
        // ActiveEndAction, and the shared close handler that switches to GSMain.
        mCMUIFruitVic = GetElement<CMUIFruitVic>("CMUIFruitVic");
        mCMUIFruitVic.SetVicPanel(this);
        mCMUIFruitVic.SetEndAction(flag => { ActiveEndAction(); });
        mCMUIFruitVic.OnCloseEvent = OnCloseEvent;

        mCMUIRaceVic = GetElement<CMUIRaceVic>("CMUIRaceVic");
        mCMUIRaceVic.SetVicPanel(this);
        mCMUIRaceVic.SetEndAction(flag => { ActiveEndAction(); });
        mCMUIRaceVic.OnCloseEvent = OnCloseEvent;

        mCMUIEndlessVic = GetElement<CMUIEndlessVic>("CMUIEndlessVic");
        mCMUIEndlessVic.SetVicPanel(this);
        mCMUIEndlessVic.SetEndAction(flag => { ActiveEndAction(); });
        mCMUIEndlessVic.OnCloseEvent = OnCloseEvent;

        mImgSnap = GetElement<UIImage>("Snap");

        mTransEffect = transform.FindChild("Effect");
    }

    protected override void OnShow()
    {
        base.OnShow();

        pd = RCPlayerData.Instance;

        pd.SetHolidayTaskCur(3, 1);

        SEHAudioManager.Instance.SetBGVolume(0.2f);

        SEHAudioManager.Instance.StopAudio("Game_Fly");
		SEHCharacterManager.Instance.pPlayer.pCharacterSkill.StopSkill();
        SEHAudioManager.Instance.PlayAudio("Vic");

        SingletonNoMono<MainSceneDef>.Instance.StopAllRoleAudio();

        // Zeroes the previous run's totals before the new values are copied in below.
        ResetInfoData();

        // 界面显示的数据 其余列表是存储类型  消失时计算额外的数据为存储数据计算
        mGamePanel = GameStateManager.Instance.pCurrentGS.GetUIPage<CMGamePanel>();
        mGamePanel.Hide();

        mEGameType = mGamePanel.pEGameType;

        // The coin total starts as run coins plus task coins; CulDayInfoData adds the star award
        // and endless bonuses on top.
        mCoin = mGamePanel.pCoin + mGamePanel.pTaskCoin;
        mTaskCoin = mGamePanel.pTaskCoin;
        mDiamond = mGamePanel.pTaskDiamond;
        mDistance = (int)mGamePanel.pDistance;
        mIsFruitPass = mGamePanel.pIsFruitPass;

        // 准备数据
        CulDayInfoData();

        // 开启具体界面
        if (mCMUIFruitVic != null)
        {
            // All views are hidden first, so only the view for the current game type is left
            // showing; an unmatched type shows none.
            mCMUIFruitVic.Hide();
        }
        if (mCMUIRaceVic != null)
        {
            mCMUIRaceVic.Hide();
        }
        if (mCMUIEndlessVic != null)
        {
            mCMUIEndlessVic.Hide();
        }

        switch (mEGameType)
        {
            case EGameType.Fruit:
                if (mCMUIFruitVic != null)
                {
                    mCMUIFruitVic.Show();
                }
                break;
            case EGameType.Race:
                if (mCMUIRaceVic != null)
                {
                    mCMUIRaceVic.Show();
                }
                break;
            case EGameType.Endless:
                if (mCMUIEndlessVic != null)
                {
                    mCMUIEndlessVic.Show();
                }
                break;
        }

        // 友盟数据接入
        YouMengCul();
    }

    protected override void OnHide()
    {
        base.OnHide();

        if (mCMUIFruitVic != null)
        {
            mCMUIFruitVic.Hide();
        }
        if (mCMUIRaceVic != null)
        {
            mCMUIRaceVic.Hide();
        }
        if (mCMUIEndlessVic != null)
        {
            mCMUIEndlessVic.Hide();
        }

        SEHAudioManager.Instance.StopBackground();
        SEHAudioManager.Instance.StopAllAudio();
    }
    #endregion

    #region 成员方法

    private void OnCloseEvent()
    {
        GameStateManager.Instance.ChangeGS<GSMain>();
    }

    /// <summary>
    /// 重置数据
    /// </summary>
    private void ResetInfoData()
    {
        mCoin = 0;
        mStarAward = 0;
        mDiamond = 0;

        mIsFruitPass = false;
        mDistance = 0;
        mIsRankUp = false;
        mLastRank = 0;
        mNewRank = 0;

        // Every effect under Effect starts off; PlayEffect turns them on individually.
        for (int i = 0, len = mTransEffect.childCount; i < len; i++)
        {
            mTransEffect.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 准备为游戏信息表数据和存储数据
    /// </summary>
    private void CulDayInfoData()
    {
        // The pass reward list is indexed by star, and a star award is a prefix sum of it. For
        // example, entries 50, 80 and 120 give 250 for three stars, 130 for two and 50 for one.
        // Results without stars get a flat 100.
        List<int> tempStarsItems = ConfigDataT<CMLevelData>.dataMap[pd.pCurUniqueLevelID].pPassGet;
        // 根据启动的位置自动统计信息
        switch (mEGameType)
        {
            case EGameType.Fruit:
                mGamePanel.PlusDayInfo(EGlobalResetDayInfo.DayCollectFinishRace);

                Debug.Log(mIsFruitPass);
                if (mIsFruitPass)
                {
                    mStarAward = tempStarsItems[0] + tempStarsItems[1] + tempStarsItems[2];
                }
                else
                {
                    mStarAward = 100;
                }
                break;
            case EGameType.Race:
                // Only first place also counts a top finish; every race, whatever the place,
                // counts a finished race below.
                if (SEHCharacterManager.Instance.pPlayer.pCurRanking == 1)
                {
                    mGamePanel.PlusDayInfo(EGlobalResetDayInfo.DayCollectRankRaceTop);
                    mStarAward = tempStarsItems[0] + tempStarsItems[1] + tempStarsItems[2];
                }
                else if (SEHCharacterManager.Instance.pPlayer.pCurRanking == 2)
                {
                    mStarAward = tempStarsItems[0] + tempStarsItems[1];
                }
                else if (SEHCharacterManager.Instance.pPlayer.pCurRanking == 3)
                {
                    mStarAward = tempStarsItems[0];
                }
                else
                {
                    mStarAward = 100;
                }

                mGamePanel.PlusDayInfo(EGlobalResetDayInfo.DayCollectFinishRace);
                break;
            case EGameType.Endless:
                mGamePanel.PlusDayInfo(EGlobalResetDayInfo.DayCollectEndlessDis, (int)mGamePanel.pDistance);
                mGamePanel.PlusDayInfo(EGlobalResetDayInfo.DayCollectFinishEndless);

                pd.pIsOpenRank = true;
                // Read before the best distance is updated, so mLastRank is the standing before
                // this run.
                pd.GetRankTop20(out mLastRank);

                if (pd.pBestEndlessDis < mGamePanel.pDistance)
                {
                    pd.pBestEndlessDis = (int)mGamePanel.pDistance;

                }

                // The distance is cast before the integer division, so a distance of 2350 gives 23
                // coins.
                mCoin += (int)mGamePanel.pDistance / 100;

                // A task count of 1 adds 500 coins, 2 adds 5 diamonds, and any other non-zero
                // count adds 10 diamonds.
                switch (mGamePanel.pTaskCount)
                {
                    case 0:
                        break;
                    case 1:
                        mCoin += 500;
                        break;
                    case 2:
                        mDiamond += 5;
                        break;
                    default:
                        mDiamond += 10;
                        break;
                }

                break;

        }

        // Copies every daily counter gathered by the game panel, including those added above, into
        // the player data.
        foreach (KeyValuePair<EGlobalResetDayInfo, int> kvp in mGamePanel.pDicDayInfo)
        {
            pd.SetResetInfo(kvp.Key, kvp.Value);
        }

        // Added after the switch so every mode's star award lands in the coin total that the views
        // display and the player receives.
        mCoin += mStarAward;

        // 金币 钻石 都能由 rcplayerdata统一管理
        pd.AddAll((int)EGlobalPropID.Coin, mCoin);
        pd.AddAll((int)EGlobalPropID.Diamond, mDiamond);
        pd.pDistanceCount += mDistance;

        if(mEGameType == EGameType.Endless)
        {
            // 登天榜的判断
            pd.GetRankTop20(out mNewRank);
            Debug.Log("New=" + mNewRank + "   Last=" + mLastRank);
            if (mNewRank < mLastRank && mNewRank <= 100)
            {
                mIsRankUp = true;

                foreach (KeyValuePair<int, int> kvp in GetRankUpAward())
                {
                    pd.AddAll(kvp.Key, kvp.Value);
                }
            }
        }
        // One save persists the rewards, daily counters, best distance and rank-up items together.
        pd.Save();
    }
    #region 截图
    UIImage mImgSnap;
    void TakeSnap()
    {
        // 截图
        mImgSnap.Hide();
        Texture2D capTexture = CaptureScreen(SEHCameraManage.Instance.pCamera, new Rect(0, 0, Screen.width, Screen.height));

        mImgSnap.image.material.mainTexture = capTexture;
        mImgSnap.Show();

    }

    /// <summary>
    /// Renders the camera into a temporary render texture and makes it active, so ReadPixels copies
    /// from it into an RGB texture; Apply then uploads the pixels. Clearing targetTexture and
    /// RenderTexture.active lets the camera draw to the screen again before the render texture is
    /// destroyed.
    /// </summary>
    Texture2D CaptureScreen(Camera camera, Rect r)
    {
        RenderTexture rt = new RenderTexture((int)r.width, (int)r.height, 32);
        camera.targetTexture = rt;
        camera.Render();
        RenderTexture.active = rt;
        Texture2D ScreenShot = new Texture2D((int)r.width, (int)r.height, TextureFormat.RGB24, false);
        ScreenShot.ReadPixels(r, 0, 0);
        ScreenShot.Apply();
        // 重置相关参数，以使用camera继续在屏幕上显示
        camera.targetTexture = null;
        RenderTexture.active = null;
        GameObject.Destroy(rt);
        return ScreenShot;
    }
    #endregion
    #region 第三方组织

    /// <summary>
    /// 友盟统计
    /// </summary>
    private void YouMengCul()
    {
		switch (mEGameType)
		{
		case EGameType.Fruit:
                if (mIsFruitPass)
                {
                    // The reported level key is the unique level ID times 10 plus the difficulty;
                    // for example, level 4 at difficulty 2 reports 42.
                    SingletonNoMono<SystemCaller>.Instance.FinishLevel((pd.pCurUniqueLevelID * 10 + MonoSingleton<ActivityOnlineCtl>.Instance.pLevelDiffculty).ToString());
                    // 开启下一个关卡
                    if (pd.GetUniqueLevelUnLock(pd.pCurUniqueLevelID + 1) == false)
                    {
                        pd.SetUniqueLevelUnLock(pd.pCurUniqueLevelID + 1);
                    }
                    pd.SetDiffcultyDegree(pd.pCurUniqueLevelID, 1);
                    pd.Save();
                }
				else
				{
					SingletonNoMono<SystemCaller>.Instance.FailLevel((pd.pCurUniqueLevelID * 10 + MonoSingleton<ActivityOnlineCtl>.Instance.pLevelDiffculty).ToString());
				}
			break;
		case EGameType.Race:
			{
				// Places 1 to 3 count as a finish and store the place as the level's degree; this
				// finish report uses pCurSelectLevel rather than the combined key.
				if (SEHCharacterManager.Instance.pPlayer.pCurRanking  <= 3)
				{
					SingletonNoMono<SystemCaller>.Instance.FinishLevel(pd.pCurSelectLevel.ToString());
					if (pd.GetUniqueLevelUnLock (pd.pCurUniqueLevelID + 1) == false) {
						pd.SetUniqueLevelUnLock (pd.pCurUniqueLevelID + 1);
					}
					pd.SetDiffcultyDegree (pd.pCurUniqueLevelID, SEHCharacterManager.Instance.pPlayer.pCurRanking);
					pd.Save();	
				}
				else
				{
					SingletonNoMono<SystemCaller>.Instance.FailLevel((pd.pCurUniqueLevelID * 10 + MonoSingleton<ActivityOnlineCtl>.Instance.pLevelDiffculty).ToString());
				}
			}
			break;
		case EGameType.Endless:
                SingletonNoMono<SystemCaller>.Instance.FinishLevel((pd.pCurUniqueLevelID * 10 + MonoSingleton<ActivityOnlineCtl>.Instance.pLevelDiffculty).ToString());
                break;
		}
    }

    /// <summary>
    /// Level ID 0 offers two gifts and any other level one; DisplayOfficial runs from the gift
    /// list's callback.
    /// </summary>
    void ActiveEndAction()
    {
        List<int> tempGifts = new List<int>();

        if(pd.pCurUniqueLevelID == 0)
        {
            tempGifts.Add(220);
            tempGifts.Add(211);
        }
        else
        {
            tempGifts.Add(206);
        }

        QQKPUIManager.Instance.GiftClickList(tempGifts, flag => { DisplayOfficial(); });
    }

    void DisplayOfficial()
    {
        int result = SingletonNoMono<SystemCaller>.Instance.OfficialAccount_Control();

        // Bit 1 of the control value enables the page; for example, 2 or 3 give 1, while 0 or 1
        // give 0.
        int officialAccountOpen = (result >> 1) & 1 ;

        // Shown only when that bit is set and WeChatGift is still 0.
        if (officialAccountOpen == 1 && RCPlayerData.Instance.WeChatGift == 0) 
        {
            XCOfficialPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<XCOfficialPanel>();
            if (panel != null) panel.Show();
        }
    }
    #endregion
    #region 特效

    public void PlayEffect(string name)
    {
        GameObject tempGo = null;
        // Only EUI_VicP_05 is handled; any other name does nothing.
        switch(name)
        {
            case "EUI_VicP_05":
                CommonEffect(name, out tempGo, true);
                break;
        }
    }

    /// <summary>
    /// Finds the effect by name under Effect and turns it off; with isActive it is turned on again,
    /// so a repeat call re-enables an already active effect. A name with no matching child throws
    /// when .gameObject is read.
    /// </summary>
    void CommonEffect(string name, out GameObject go, bool isActive)
    {
        go = mTransEffect.FindChild(name).gameObject;
        go.SetActive(false);
        if (isActive)
        {
            go.SetActive(true);
        }
    }

    public void HideEffect(string name, float hideTime = 0)
    {
        if (!pIsShow) return;

        StartCoroutine(DealyHideEffect(name, hideTime));
    }

    private IEnumerator DealyHideEffect(string name, float hideTime)
    {
        yield return new WaitForSeconds(hideTime);
        GameObject tempGo = null;
        switch (name)
        {
            case "EUI_VicP_05":
                CommonEffect(name, out tempGo, false);
                break;
        }
    }
    #endregion

    /// <summary>
    /// 获取取榜奖励
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, int> GetRankUpAward()
    {
        Dictionary<int, int> tempResultMap = new Dictionary<int, int>();
        int rank = mNewRank;
        // Each award entry covers ten ranks: ranks 1 to 10 use index 0 and 11 to 20 index 1,
        // because a multiple of ten steps back one (rank 20 gives 2, then 1). Rank 0 yields -1,
        // and any index outside the table returns an empty map.
        int index = rank / 10;
        if (rank % 10 == 0)
            index--;
        Debug.Log("Result=" + index);
        if(index >= 0 && index <= GlobalInitValue.pEndlessRankUpAward.Length - 1)
        {
            // Each entry is read as an item ID and a count separated by a colon.
            string[] tempItems = GlobalInitValue.pEndlessRankUpAward[index].Split(':');
            tempResultMap.Add(int.Parse(tempItems[0]), int.Parse(tempItems[1]));
        }


        return tempResultMap;
    }
    #endregion
}
