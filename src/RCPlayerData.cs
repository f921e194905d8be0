/*
 * Keeps one player's saved state as plain fields and exposes helpers that read and rewrite it.
 * Most collections are lists of delimited strings, such as "id|flag" or "id:count", and each
 * helper parses them by splitting and writes them back by concatenation. The lazily created
 * singleton fills in defaults through InitPlayerData: first the scalars, then the lists, then the
 * gift timestamps. Load, an override of the base class method, then adjusts a few fields,
 * refreshes the rank list once per calendar day and steps the version number. Unlocks are linked:
 * unlocking a role can unlock a shop item and a car, and unlocking a car can unlock its role.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Derives from the generic LocalDataBase with itself as the type argument; Save and Load come from
/// that base and are what persist these public fields.
/// </summary>
public class RCPlayerData : LocalDataBase<RCPlayerData>
{

    /// <summary>
    /// id|解锁
    /// </summary>
    public List<string> pListRole = null;
    /// <summary>
    /// id|数量或解锁
    /// </summary>
    public List<string> pListShopProp = null;
    /// <summary>
    /// id:num
    /// </summary>
    public List<string> pListHadProp = null;
    /// <summary>
    /// id|开启|评价|试驾
    /// </summary>
    public List<string> pListLevel = null;
    /// <summary>
    /// id|最佳分数
    /// </summary>
    public List<string> pListLevelBestScore = null;
    /// <summary>
    /// id|领取奖励
    /// </summary>
    public List<string> pListLevelBox = null;
    /// <summary>
    /// id|speedLvl|accLvl|no2Lvl|defLvl
    /// </summary>
    public List<string> pListCar = null;
    /// <summary>
    /// id|是否拥有
    /// </summary>
    public List<string> pListHadCar = null;
    /// <summary>
    /// rid|score|name
    /// </summary>
    public List<string> pListRank = null;

    /// <summary>
    /// tID|cur|isFinish
    /// </summary>
    public List<string> pListTask = null;
    /// <summary>
    /// tID：curTarget
    /// </summary>
    public List<int> pListCurTaskID = null;
    /// <summary>
    /// id:num
    /// </summary>
    public List<string> pListResetInfo = null;

    /// <summary>
    /// id|isTip
    /// </summary>
    public List<string> pListFreeToyTip = null;
    /// <summary>
    /// id|解锁|评价
    /// </summary>
    public List<string> pListUniqueLevel = null;
    /// <summary>
    /// 关卡次数记录 levelId|num
    /// </summary>
    public List<string> pLevelOrderCount = null;

    #region PlayerInfo
    /// <summary>
    /// 新版本
    /// </summary>
    private int mNewVersion = -1;
    /// <summary>
    /// 当前版本 107
    /// </summary>
    public int pCurVersion = 0;

    /// <summary>
    /// 是否第一次游戏(是第一次进入游戏)
    /// </summary>
    public bool pIsFirstGame = false;
    /// <summary>
    /// 应该是载入游戏模式
    /// </summary>
    public int pInGameModelName = 0;
    /// <summary>
    /// 当前选择关卡 支持-1,0,1-试音 0-无尽 1~x
    /// </summary>
    public int pCurSelectLevel = 0;
    /// <summary>
    /// 是否结束新手引导
    /// </summary>
    public bool pIsFinishGuide = false;
    /// <summary>
    /// 是否开启背景音乐
    /// </summary>
    public bool pIsMusic = false;
    /// <summary>
    /// 是否开启声音
    /// </summary>
    public bool pIsSound = false;

    /// <summary>
    /// 累积签到次数 周期签到
    /// </summary>
    public int pSignCount = 0;
    /// <summary>
    /// 上次签到日期
    /// </summary>
    public string pPreSignDate = null;
    /// <summary>
    /// 是否第8天签到了
    /// </summary>
    public bool pIsCycleSign = false;

    /// <summary>
    /// 原服级别星星数
    /// </summary>
    public int pLevelStars = 0;
    /// <summary>
    /// 服务器级别星星数
    /// </summary>
    public string pStrNewLevelStars = null;

    /// <summary>
    /// 免费复活次数
    /// </summary>
    public int pFreeRebornCount = 0;
    /// <summary>
    /// 付费复活次数
    /// </summary>
    public int pPayRebornCount = 0;
    /// <summary>
    /// 是否游戏胜利
    /// </summary>
    public bool pIsVictoryflag = false;
    /// <summary>
    /// 微信礼包
    /// </summary>
    public int WeChatGift = 0;
    /// <summary>
    /// 官博面板出现次数
    /// </summary>
    public int OfficialPanelOut = 0;
    /// <summary>
    /// 载入的车辆ID
    /// </summary>
    public int pInGameCarName = 0;
    /// <summary>
    /// 记录里程
    /// </summary>
    public int pDistanceCount = 0;
    /// <summary>
    /// 极限跑酷最高记录
    /// </summary>
    public int pBestEndlessDis = 0;
    /// <summary>
    /// 排行名称
    /// </summary>
    public string pRankName = null;
    /// <summary>
    /// 排行 头像
    /// </summary>
    public string pRankHead = null;
    /// <summary>
    /// 是否解锁排行榜
    /// </summary>
    public bool pIsOpenRank = false;
    /// <summary>
    /// 开启排行榜的时间
    /// </summary>
    public string pOpenRankTime = null;
    /// <summary>
    /// 是否领取过任意排行奖励
    /// </summary>
    public bool pIsGetRankAward = false;
    /// <summary>
    /// 排行榜有没进入过制作页
    /// </summary>
    public bool pIsFirstRankEditor = false;

    /// <summary>
    /// 刷新排行榜时间
    /// </summary>
    public string pRefreshRankDate = null;
    /// <summary>
    /// 更新任务日期
    /// </summary>
    public string pTaskRefreshDate = null;
    /// <summary>
    /// 拉果引导是否结束
    /// </summary>
    public bool pIsFinishDollGuide = false;
    /// <summary>
    /// 周礼包时间
    /// </summary>
    public string WOPackTime;
    /// <summary>
    /// 静默周大礼包时间
    /// </summary>
    public string WOSilentTime;
    /// <summary>
    /// 17特惠礼包
    /// </summary>
    public int pSpecialPacks17;
    /// <summary>
    /// MM大礼包
    /// </summary>
    public string MMPackTime;
    /// <summary>
    /// 二次弹出礼包
    /// </summary>
    public string EGPackTime;
    /// <summary>
    /// CG是否已经播放过
    /// </summary>
    public bool pCGShow = false;
    
    #region 免费玩具
    /// <summary>
    /// 每天清楚免费玩具缓存
    /// </summary>
    public string pCleanFreeToyDate = null;

    /// <summary>
    /// 上一次免费玩具刷新的时间
    /// </summary>
    public string pFreeToyDate = null;
    /// <summary>
    /// 广告买玩具的次数
    /// </summary>
    public int pFreeToyADCount = 0;
    /// <summary>
    /// 是否第一次看免听玩具广告
    /// </summary>
    public int pIsFirstFreeToyAD = 0;
    /// <summary>
    /// 是否每日看第一次广告
    /// </summary>
    public int pIsEachFirstFreeToyADAward = 0;
    /// <summary>
    /// 是否每日看第一次广告之后的每日广告
    /// </summary>
    public int pIsEachFirstFreeToyADAwardEx = 0;
    #endregion

    #region 在线弹窗礼包

    /// <summary>
    /// 弹窗礼包 累积的在线时长
    /// </summary>
    public float pOnLineAward = 0;
    /// <summary>
    /// 弹窗的ID
    /// </summary>
    public int pOnLineAwardIndex = 0;

    /// <summary>
    /// 玩数据
    /// </summary>
    public string pOnLineData;
    #endregion

    #region 无尽关卡
    /// <summary>
    /// 是否开启无尽关卡
    /// </summary>
    public bool pIsEndlessOpen = false;
    #endregion

    #region 特殊关卡
    /// <summary>
    /// 当前特殊关卡ID
    /// </summary>
    public int pCurUniqueLevelID = 0;
    #endregion

    #region 假日
    /// <summary>
    /// 假日任务列表
    /// </summary>
    public List<string> pListHolidayTask = new List<string>();
    /// <summary>
    /// 假日放奖励列表
    /// </summary>
    public List<string> pListHolidayAward = new List<string>();


    /// <summary>
    /// 重置假日信息日期
    /// </summary>
    public string pHolidayTaskDate = null;
    #endregion

    /// <summary>
    /// 体力恢复日期
    /// </summary>
    public string pPhyRecoverDate = null;

    /// <summary>
    /// 设置的难度记录
    /// 难度|经验值
    /// </summary>
    public string pRecordUniqueDegree = null;

    #endregion

    #region InitPlayerData
    /// <summary>
    /// Holds the one shared instance; it stays null until Instance is first read.
    /// </summary>
    private static RCPlayerData mInstance = null;
    /// <summary>
    /// Lock object used only to guard creation of mInstance.
    /// </summary>
    private static object mLock = new object();

    /// <summary>
    /// Builds the instance with default values on first access; this getter never calls Load, so
    /// restoring saved values is left to callers of Load.
    /// </summary>
    public static RCPlayerData Instance
    {
        get
        {
            // The lock is taken on every read, not only the first, so two threads can't both see
            // null and each create an instance.
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new RCPlayerData();
                    // Runs inside the lock, so a second thread blocked on the lock gets an
                    // instance whose default lists are already built.
                    mInstance.InitPlayerData();         
                }
                return mInstance;
            }
        }
    }
    /// <summary>
    /// 初始化玩家数据
    /// </summary>
    private void InitPlayerData()
    {
        // Init and InitUniqeGift set scalar fields, and InitList builds every string list; nothing
        // in Init depends on the lists.
        Init();
        InitList();
        InitUniqeGift();
    }
    /// <summary>
    /// 初始化数值
    /// </summary>
    private void Init()
    {
        // Fresh data starts at version 200; on the first Load, Version() moves it to 201 and
        // regenerates the rank list.
        mNewVersion = 200;
        pCurVersion = mNewVersion;

        pIsFirstGame = true;
        pInGameModelName = 1101;
        pCurSelectLevel = 1;
        // When BTOffice() returns 1, the guide counts as finished; the same check also unlocks
        // every role, level and special level and sets the starting money in the list initializers
        // below.
        pIsFinishGuide = SingletonNoMono<SystemCaller>.Instance.BTOffice() == 1 ? true : false;
        pIsMusic = true;
        pIsSound = true;

        pSignCount = 0;
        // Fixed timestamp string that IsCanSign parses; any calendar day other than the current
        // one makes signing available, so a new save can sign at once.
        pPreSignDate = "2/23/2016 7:59:57 PM";
        pIsCycleSign = false;
        pLevelStars = 0;
        pStrNewLevelStars = string.Empty;
        // Free revives start from the configured GlobalInitValue.pReborn; paid revives start at
        // zero.
        pFreeRebornCount = GlobalInitValue.pReborn;
        pPayRebornCount = 0;
        pIsVictoryflag = false;
        WeChatGift = 0;
        OfficialPanelOut = 0;
        // Starting car id; the same id is the default in GetRandomCMCarBase and
        // GetCMCarBaseSetData.
        pInGameCarName = 16101;
        pDistanceCount = 0;
        pBestEndlessDis = 0;
        // Default display name and head image key; GetRankTop20 shows this name for the player's
        // own entry.
        pRankName = "名字";
        pRankHead = "ph_tx_01";

        pIsOpenRank = false;
        pOpenRankTime = string.Empty;
        pIsGetRankAward = false;
        pIsFirstRankEditor = false;
        // Both refresh dates are stamped with the current time, so the daily rank refresh in Load
        // and RefreshTask only fire once the calendar day changes.
        pRefreshRankDate = TimeManager.Instance.pNewDate.ToString();
        pTaskRefreshDate = TimeManager.Instance.pNewDate.ToString();
        pIsFinishDollGuide = false;
        pCGShow = false;

        pFreeToyDate = string.Empty;
        pFreeToyADCount = 0;
        pIsFirstFreeToyAD = 0;
        pIsEachFirstFreeToyADAward = 0;
        pIsEachFirstFreeToyADAwardEx = 0;
        pCleanFreeToyDate = TimeManager.Instance.pNewDate.ToString();
        pOnLineAward = 0;
        pOnLineAwardIndex = 0;
        // Uses the same fixed timestamp string as the sign date and the gift times.
        pOnLineData = "2/23/2016 7:59:57 PM";
        pIsEndlessOpen = false;
        pCurUniqueLevelID = 0;

        pPhyRecoverDate = string.Empty;
        pRecordUniqueDegree = string.Empty;
    }
    /// <summary>
    /// 初始化大礼包
    /// </summary>
    private void InitUniqeGift()
    {
        // All four gift timestamps start at the same fixed string; the 17 special pack counter
        // starts at zero.
        WOPackTime = "2/23/2016 7:59:57 PM";
        WOSilentTime = "2/23/2016 7:59:57 PM";
        MMPackTime = "2/23/2016 7:59:57 PM";
        EGPackTime = "2/23/2016 7:59:57 PM";
        pSpecialPacks17 = 0;
    }
    /// <summary>
    /// 初始化列表
    /// </summary>
    private void InitList()
    {
        InitListRole();

        InitListShopProp();

        InitListHadProp();

        InitListLevel();

        InitListLevelBestScore();

        InitListLevelBox();

        // The car list must be built before InitListTask, because InitListTask calls
        // IsAllCMCarMax, which reads pListCar through GetCMCarBase.
        InitListCar();
        InitListHadCar();

        InitListRank();
        // Picks the five daily tasks; it also resets pListCurTaskID, which the task getters check
        // before scanning pListTask.
        InitListTask();
        InitListResetInfo();
        InitListFreeToyTip();

        InitListUniqueLevel();
        InitLevelOrderCount();
    }


    private void InitLevelOrderCount()
    {
        pLevelOrderCount = new List<string>();
    }
    /// <summary>
    /// 初始化DollsList
    /// </summary>
    private void InitListRole()
    {
        // Role ids are made by concatenation, for example i = 3 gives "3101" and the entry
        // "3101|0"; these are the five ids that IsPropInfo treats as roles, and role 1101 always
        // starts unlocked.
        pListRole = new List<string>();
        for (int i = 1; i <= 5; i++)
        {
            string id = i + "101";
            string unLock = string.Empty;
            if (i == 1 || SingletonNoMono<SystemCaller>.Instance.BTOffice() == 1)
            {
                unLock = id + "|" + 1;
            }
            else
            {
                unLock = id + "|" + 0;
            }
            pListRole.Add(unLock);
        }
    }
    /// <summary>
    /// 初始化ShopPropList
    /// </summary>
    private void InitListShopProp()
    {
        pListShopProp = new List<string>();
        // Shop ids 11 through 59 make 49 entries, all "id|0"; SetShopLimit later flips a flag to
        // 1, for example id 13 once roles 2101 and 3101 are unlocked.
        for (int i = 11, length = 60; i < length; i++)
        {
            pListShopProp.Add(i + "|" + 0);
        }
    }
    /// <summary>
    /// 初始化HadPropList
    /// </summary>
    private void InitListHadProp()
    {
        pListHadProp = new List<string>();
        // One entry per EGlobalPropID value, separated by a colon rather than a pipe. For example,
        // with BTOffice() == 1, Coin, Diamond and Physical all start at pBTMoney; otherwise Coin
        // gets pCoin, Physical gets pPhy and the rest, Diamond included, get 0.
        foreach (EGlobalPropID propID in System.Enum.GetValues(typeof(EGlobalPropID)))
        {
            string num = string.Empty;
            if (SingletonNoMono<SystemCaller>.Instance.BTOffice() == 1 
                && (propID == EGlobalPropID.Coin || propID == EGlobalPropID.Diamond || propID == EGlobalPropID.Physical))
            {
                num = ((int)propID) + ":" + GlobalInitValue.pBTMoney;
            }
            else if (propID == EGlobalPropID.Coin)
            {
                num = ((int)propID) + ":" + GlobalInitValue.pCoin;
            }
            else if (propID == EGlobalPropID.Physical)
            {
                num = ((int)propID) + ":" + GlobalInitValue.pPhy;
            }
            else
            {
                num = ((int)propID) + ":" + 0;
            }
            pListHadProp.Add(num);
        }
    }
    /// <summary>
    /// 初始化LevelList(解锁第一关)
    /// </summary>
    private void InitListLevel()
    {
        pListLevel = new List<string>();
        // Levels 1 to pMaxLevelDataIndex are stored as "id|open|rank|trial"; level 1 becomes
        // "1|1|0|0" and a locked level 5 becomes "5|0|0|0".
        for (int i = 1, length = GlobalInitValue.pMaxLevelDataIndex; i <= length; i++)
        {
            string open = string.Empty;
            if (i == 1 || SingletonNoMono<SystemCaller>.Instance.BTOffice() == 1)
            {
                open = i + "|" + 1 + "|" + 0 + "|" + 0;
            }
            else
            {
                open = i + "|" + 0 + "|" + 0 + "|" + 0;
            }
            pListLevel.Add(open);
        }
    }
    /// <summary>
    /// 初始化LevelList最佳成绩(全设为0)
    /// </summary>
    private void InitListLevelBestScore()
    {
        pListLevelBestScore = new List<string>();
        pListLevelBestScore = new List<string>();
        // Ten best-score entries "1|0" to "10|0", a fixed count that doesn't depend on
        // pMaxLevelDataIndex.
        for (int i = 1; i <= 10; i++)
        {
            pListLevelBestScore.Add(i + "|" + 0);
        }
    }
    /// <summary>
    /// 初始化LevelList奖励领取情况(1~？|是否领取)
    /// </summary>
    private void InitListLevelBox()
    {
        pListLevelBox = new List<string>();
        // Ten box entries, ids 1 to 10, each starting with the reward not yet claimed ("i|0").
        for (int i = 1; i < 11; i++)
        {
            string unLock = string.Empty;
            unLock = i + "|" + 0;
            pListLevelBox.Add(unLock);
        }
    }
    /// <summary>
    /// 初始化CarList(全设为0级)
    /// </summary>
    private void InitListCar()
    {
        pListCar = new List<string>();
        // One entry per configured car id, in dictionary key order; each entry starts at that
        // car's minimum speed, acceleration, NO2 and defence levels.
        List<int> list = new List<int>(ConfigDataT<CMCarData>.dataMap.Keys);
        StringBuilder stb = new StringBuilder();
        // A single CMCarBase and a single StringBuilder are reused for every car; the builder is
        // cleared at the start of each pass.
        CMCarBase carBase = new CMCarBase();
        for (int i = 0, length = list.Count; i < length; i++)
        {
            carBase.pId = list[i];
            carBase.pCurSpeedLvl 	= ConfigDataT<CMCarData>.dataMap[list[i]].pMinSpeedLvl;
            carBase.pCurAcceLvl 	= ConfigDataT<CMCarData>.dataMap[list[i]].pMinAcceLvl;
            carBase.pCurNO2Lvl 		= ConfigDataT<CMCarData>.dataMap[list[i]].pMinNO2Lvl;
            carBase.pCurDefLvl 		= ConfigDataT<CMCarData>.dataMap[list[i]].pMinDefLvl;
            // The string's field order is the order GetProperties returns; GetCMCarBase and
            // SetCMCarBase read and write by the same positional order, with field 0 used as the
            // id.
            PropertyInfo[] pis = carBase.GetType().GetProperties();
            stb.Remove(0, stb.Length);
            for (int j = 0; j < pis.Length; j++)
            {
                // Values are joined by a pipe with none after the last, for example
                // "16101|1|1|1|1".
                if (j != pis.Length - 1)
                {
                    stb.Append(pis[j].GetValue(carBase, null) + "|");
                }
                else
                {
                    stb.Append(pis[j].GetValue(carBase, null).ToString());
                }
            }
            pListCar.Add(stb.ToString());
        }
    }
    /// <summary>
    /// 初始化HadCatList
    /// </summary>
    private void InitListHadCar()
    {
        pListHadCar = new List<string>();
        List<int> list = new List<int>(ConfigDataT<CMCarData>.dataMap.Keys);
        for (int i = 0, length = list.Count; i < length; i++)
        {
            string info = string.Empty;
            // Only the first key in dictionary enumeration order starts as owned ("id|1"); every
            // other car starts as "id|0".
            if (i == 0)
            {
                info = list[i] + "|" + 1;
            }
            else
            {
                info = list[i] + "|" + 0;
            }
            pListHadCar.Add(info);
        }
    }
    /// <summary>
    /// 初始化随机排行榜
    /// </summary>
    private void InitListRank()
    {
        pListRank = new List<string>();
        List<int> listNum = new List<int>();
        // Draws integer scores from Unity's Random.Range, whose upper bound is exclusive, and
        // keeps them only if new, so the loop needs at least 100 distinct values in that range
        // before it can end.
        do
        {
            int num = UnityEngine.Random.Range(GlobalInitValue.pMinRankScore, GlobalInitValue.pMaxRankScore);
            if (!listNum.Contains(num))
            {
                listNum.Add(num);
            }
        } while (listNum.Count < 100);

        // CompareByBig sorts the scores from highest to lowest, so list position 1 holds the top
        // score.
        listNum.Sort(CompareByBig);

        for (int i = 1, length = listNum.Count; i <= length; i++)
        {
            // Rank i takes the name of CMRankInfoData entry i, so that config needs keys 1 to 100;
            // an entry looks like "1|9870|<name>".
            string info = i + "|" + listNum[i - 1] + "|" + ConfigDataT<CMRankInfoData>.dataMap[i].pName;
            pListRank.Add(info);
        }
    }
    /// <summary>
    /// 初始化任务列表
    /// </summary>
    private void InitListTask()
    {
        pListTask = new List<string>();
        pListCurTaskID = new List<int>();
        List<int> IDList = new List<int>(ConfigDataT<CMTaskData>.dataMap.Keys);
        Dictionary<int, int> dicID_Target = new Dictionary<int, int>();
        // Computed once before drawing, so task 9 is never chosen while every car is already at
        // its maximum levels.
        bool isAllCarMax = IsAllCMCarMax();

        // Draws random task ids until five distinct ones are stored; a repeated id is simply
        // redrawn, so the config must offer at least five eligible tasks.
        do
        {
            int index = UnityEngine.Random.Range(0, IDList.Count);
            int taskID = IDList[index];
            if (!dicID_Target.ContainsKey(taskID))
            {
                if (taskID == 9 && isAllCarMax)
                {
                    // Inside a do-while, continue jumps to the loop condition, so the skipped id
                    // is just redrawn.
                    continue;
                }
                // The target is one random key from the task's pTargetNum dictionary.
                List<int> target = new List<int>(ConfigDataT<CMTaskData>.dataMap[taskID].pTargetNum.Keys);
                dicID_Target.Add(IDList[index], target[UnityEngine.Random.Range(0, target.Count)]);
            }
        } while (dicID_Target.Count < 5);

        foreach (KeyValuePair<int, int> kv in dicID_Target)
        {
            // Each task is stored as "taskId|target|0", with the third field as the finished flag;
            // the ids go into the parallel pListCurTaskID in the same order.
            string info = kv.Key + "|" + kv.Value + "|" + 0;
            pListTask.Add(info);
            pListCurTaskID.Add(kv.Key);
        }
    }
    /// <summary>
    /// 初始化重置每日玩具次数信息
    /// </summary>
    private void InitListResetInfo()
    {
        pListResetInfo = new List<string>();
        // One "id:0" counter per EGlobalResetDayInfo value; RefreshTask calls this again on a new
        // day to zero every counter.
        foreach (EGlobalResetDayInfo id in System.Enum.GetValues(typeof(EGlobalResetDayInfo)))
        {
            string item = string.Empty;
            item = ((int)id) + ":" + 0;
            pListResetInfo.Add(item);
        }
    }
    /// <summary>
    /// 初始化每小时提示时间
    /// </summary>
    public void InitListFreeToyTip()
    {
        pListFreeToyTip = new List<string>();
        // Builds one entry per hour, 0 to 23, all starting at "hour|0"; the method is public, so
        // callers can reset the hourly tips.
        for (int i = 0; i < 24; i++)
        {
            string item = i + "|" + 0;
            pListFreeToyTip.Add(item);
        }
    }
    /// <summary>
    /// 初始化特殊关卡列表
    /// </summary>
    private void InitListUniqueLevel()
    {
        pListUniqueLevel = new List<string>();
        // Same unlock rule as the normal levels, but with three fields "id|unlock|exp"; the exp
        // field feeds GetUniqueLevelRank.
        for (int i = 1; i <= GlobalInitValue.pMaxLevelDataIndex; i++)
        {
            string unLock = string.Empty;
            if (SingletonNoMono<SystemCaller>.Instance.BTOffice() == 1 || i == 1)
            {
                unLock = i + "|" + 1 + "|" + 0;
            }
            else
            {
                unLock = i + "|" + 0 + "|" + 0;
            }
            pListUniqueLevel.Add(unLock);
        }
    }
    #endregion

    #region 道具相关
    /// <summary>
    /// Returns false only for the five role ids, which makes AddAll route them to SetRoleUnlock;
    /// every other id counts as a prop or a car.
    /// </summary>
    public bool IsPropInfo(int id)
    {
        bool isProp = true;
        if (id == 1101 || id == 2101 || id == 3101 || id == 4101 || id == 5101)
        {
            isProp = false;
        }
        return isProp;
    }
    /// <summary>
    /// Linear search through the configured car ids; a new key list is built on every call.
    /// </summary>
    public bool IsCarInfo(int id)
    {
        bool isCar = false;
        List<int> IDList = new List<int>(ConfigDataT<CMCarData>.dataMap.Keys);
        for (int i = 0, length = IDList.Count; i < length; i++)
        {
            if (IDList[i] == id)
            {
                isCar = true;
                break;
            }
        }
        return isCar;
    }

    /// <summary>
    /// C# 遍历Dictionary迭代器的小技巧(从0开始就是第一个Key)
    /// </summary>
    public int FirstKey(Dictionary<int, int> _dic)
    {
        // Moves the enumerator once and returns the key it lands on, which is the first key in the
        // dictionary's enumeration order.
        Dictionary<int, int>.Enumerator enumerator = _dic.GetEnumerator();
        enumerator.MoveNext();
        return enumerator.Current.Key;
    }

    /// <summary>
    /// 增加任意物品
    /// </summary>
    public void AddAll(int id, int num)
    {
        // The order of checks matters: role ids go first, then configured car ids, then everything
        // else goes to the prop list; num is only used for props.
        if (!IsPropInfo(id))
        {
            SetRoleUnlock(id);
        }
        else if (IsCarInfo(id))
        {
            SetUnLockCar(id);
        }
        else
        {
            AddPropFunc(id, num);
        }

    }
    /// <summary>
    /// 增加道具
    /// </summary>
    private void AddPropFunc(int id, int num)
    {
        // Adds num to the stored count, which may be negative, and clamps the result at zero. For
        // example, "1:100" with num -30 gives "1:70", and with num -150 gives "1:0".
        for (int i = 0; i < pListHadProp.Count; i++)
        {
            int _id = int.Parse(pListHadProp[i].Split(new char[] { ':' })[0]);
            if (id == _id)
            {
                int _num = int.Parse(pListHadProp[i].Split(new char[] { ':' })[1]);
                _num += num;

                if (_num <= 0)
                {
                    _num = 0;
                }

                pListHadProp[i] = _id + ":" + _num;
                break;
            }
            else if (i == pListHadProp.Count - 1)
            {
                Debug.LogError("没有这个道具 ID=" + id);
            }
        }
    }
    /// <summary>
    /// 判断是否足够
    /// </summary>
    public bool IsPropEnough(int id, int costNum)
    {
        // Both checks and spends: the cost is taken as an absolute value, so 30 and -30 mean the
        // same. For example, with 50 held and costNum -30, 30 <= 50, so the count drops to 20 and
        // the method returns true.
        bool isEnough = false;
        int cost = Mathf.Abs(costNum);
        if (cost <= GetPropNum(id))
        {
            AddAll(id, -cost);
            isEnough = true;
        }
        // The UI is handed the player data whether or not the spend went through.
        SingletonNoMono<RCUILogic>.Instance.SetPlayerData(this);
        return isEnough;
    }
    /// <summary>
    /// 获取拥有道具数量
    /// </summary>
    public int GetPropNum(int id)
    {
        // Returns 0 when the id isn't in the list, after logging.
        int num = 0;
        for (int i = 0; i < pListHadProp.Count; i++)
        {
            int _id = int.Parse(pListHadProp[i].Split(new char[] { ':' })[0]);
            if (id == _id)
            {
                num = int.Parse(pListHadProp[i].Split(new char[] { ':' })[1]);
                break;
            }
            else if (i == pListHadProp.Count - 1)
            {
                Debug.LogError("没有这个道具 ID=" + id);
            }
        }
        return num;
    }
    /// <summary>
    /// 获取角色是否解锁(lso第一个0就是玩偶，1就是角色)
    /// </summary>
    public bool GetRoleUnlock(int roleID)
    {
        // A role counts as unlocked only when its second field is exactly "1"; an unknown id
        // returns false.
        bool isUnlock = false;
        for (int i = 0; i < pListRole.Count; i++)
        {
            int _id = int.Parse(pListRole[i].Split(new char[] { '|' })[0]);
            if (_id == roleID)
            {
                if (pListRole[i].Split(new char[] { '|' })[1].Equals("1"))
                {
                    isUnlock = true;
                }
                break;
            }
            else if (i == pListRole.Count - 1)
            {
                Debug.LogError("没有这个角色 ID=" + roleID);
            }
        }
        return isUnlock;
    }
    /// <summary>
    /// 设置角色解锁
    /// </summary>
    private void SetRoleUnlock(int roleID)
    {
        for (int i = 0; i < pListRole.Count; i++)
        {
            int _id = int.Parse(pListRole[i].Split(new char[] { '|' })[0]);
            if (_id == roleID)
            {
                // The flag is written before the linked car is unlocked, so when SetUnLockCar
                // checks this role through GetRoleUnlock it sees it unlocked and doesn't call back
                // here again.
                pListRole[i] = _id + "|1";
                // Config for the role can name a shop item to unlock (pSearchId) and a car to own
                // (pCarId); zero means none.
                int searchID = ConfigDataT<CMRoleInfoData>.dataMap[_id].pSearchId;
                if (searchID != 0)
                {
                    SetShopLimit(searchID);
                }
                int unlockCarID = ConfigDataT<CMRoleInfoData>.dataMap[_id].pCarId;
                if (unlockCarID != 0)
                {
                    SetUnLockCar(unlockCarID);
                }
                break;
            }
            else if (i == pListRole.Count - 1)
            {
                Debug.LogError("没有这个角色 ID=" + roleID);
            }
        }
        // Checked after every call, even for an unknown id: once roles 2101 and 3101 are both
        // unlocked, shop item 13 is unlocked.
        if (GetRoleUnlock(2101) && GetRoleUnlock(3101))
        {
            SetShopLimit(13);
        }
    }
    /// <summary>
    /// 获取全部角色解锁状态
    /// </summary>
    public bool GetAllRoleUnlock()
    {
        // Returns true only if the last entry is reached without finding a "0" flag; an empty role
        // list gives false.
        bool isAllUnlock = false;
        for (int i = 0, length = pListRole.Count; i < length; i++)
        {
            if (pListRole[i].Split(new char[] { '|' })[1].Equals("0"))
            {
                break;
            }
            else if (i == pListRole.Count - 1)
            {
                isAllUnlock = true;
            }
        }
        return isAllUnlock;
    }
    /// <summary>
    /// 随机获取一个未解锁角色--1~5里随机
    /// </summary>
    public int GetRandomRoleUnLock()
    {
        // Returns a random id among roles still flagged "0"; it returns 0 when every role is
        // unlocked.
        int roleId = 0;
        List<int> unLockList = GetUnLockRoles();
        if (unLockList.Count > 0)
        {
            // Unity's integer Random.Range excludes the upper bound, so the index stays within the
            // list.
            int index = UnityEngine.Random.Range(0, unLockList.Count);
            roleId = unLockList[index];
        }
        return roleId;
    }
    /// <summary>
    /// 获取未解锁角色ID列表
    /// </summary>
    public List<int> GetUnLockRoles()
    {
        // Collects the ids whose flag is "0", that is, roles not yet unlocked.
        List<int> role = new List<int>();
        for (int i = 0, length = pListRole.Count; i < length; i++)
        {
            string[] dText = pListRole[i].Split(new char[] { '|' });
            if (dText[1].Equals("0"))
            {
                role.Add(int.Parse(dText[0]));
            }
        }
        return role;
    }
    /// <summary>
    /// 设置折扣道具为解锁
    /// </summary>
    public void SetShopLimit(int shopID)
    {
        // Sets the shop entry's flag to 1; an id outside 11 to 59 only logs an error.
        for (int i = 0; i < pListShopProp.Count; i++)
        {
            int _shopID = int.Parse(pListShopProp[i].Split(new char[] { '|' })[0]);
            if (_shopID == shopID)
            {
                pListShopProp[i] = _shopID + "|" + 1;
                break;
            }
            else if (i == pListShopProp.Count - 1)
            {
                Debug.LogError("没有这个商品 ID=" + shopID);
            }
        }
    }
    /// <summary>
    /// 获取折扣道具为解锁
    /// </summary>
    public int GetShopLimit(int shopID)
    {
        // Returns the stored flag, or 0 for an unknown id after logging.
        int value = 0;
        for (int i = 0; i < pListShopProp.Count; i++)
        {
            int _shopID = int.Parse(pListShopProp[i].Split(new char[] { '|' })[0]);
            if (_shopID == shopID)
            {
                value = int.Parse(pListShopProp[i].Split(new char[] { '|' })[1]);
                break;
            }
            else if (i == pListShopProp.Count - 1)
            {
                Debug.LogError("没有这个商品 ID=" + shopID);
            }
        }
        return value;
    }
    /// <summary>
    /// 获取关卡是否解锁
    /// </summary>
    public bool GetLevelUnLock(int id, out int rank, out int hasTrialRole)
    {
        // Ids are compared as strings against the first field; rank and hasTrialRole come from
        // fields 2 and 3 and stay 0 when the id is missing.
        bool isUnLock = false;
        rank = 0;
        hasTrialRole = 0;

        for (int i = 0, length = pListLevel.Count; i < length; i++)
        {
            string[] lText = pListLevel[i].Split(new char[] { '|' });
            if (lText[0].Equals(id.ToString()))
            {
                isUnLock = lText[1].Equals("1") ? true : false;
                rank = int.Parse(lText[2]);
                hasTrialRole = int.Parse(lText[3]);
                break;
            }
            else if (i == length - 1)
            {
                Debug.LogError("关卡ID不存在：" + id);
            }
        }
        return isUnLock;
    }
    /// <summary>
    /// 设置关卡解锁
    /// </summary>
    public void SetLevelUnLock(int id, int rank = 0, int hasTrialRole = 0)
    {
        for (int i = 0, length = pListLevel.Count; i < length; i++)
        {
            string[] lText = pListLevel[i].Split(new char[] { '|' });
            if (lText[0].Equals(id.ToString()))
            {
                // The whole entry is rewritten, so calling with the default arguments also resets
                // the rank and trial fields to 0.
                pListLevel[i] = id + "|" + 1 + "|" + rank + "|" + hasTrialRole;
                break;
            }
            else if (i == length - 1)
            {
                Debug.LogError("关卡ID不存在：" + id);
            }
        }
    }
    /// <summary>
    /// 获取关卡最高级
    /// </summary>
    public int GetMaxUnLockLevel()
    {
        // Returns one less than the id of the first level that isn't open. For example, with
        // levels 1 and 2 open and 3 locked, it returns 2; if level 1 is locked, it returns 0.
        int level = 0;
        for (int i = 0, length = pListLevel.Count; i < length; i++)
        {
            string[] lText = pListLevel[i].Split(new char[] { '|' });
            if (!lText[1].Equals("1"))
            {
                return (int.Parse(lText[0]) - 1);
            }
        }
        // Only reached when every level is open, where level is still 0, so the result is always
        // ActivityOnlineCtl's pMaxLevel; the early return above skips this cap.
        if (level >= ActivityOnlineCtl.Instance.pMaxLevel || level == 0)
        {
            level = ActivityOnlineCtl.Instance.pMaxLevel;
        }        
        return level;
    }

    /// <summary>
    /// 获得普通模式的最小级
    /// </summary>
    public int GetMiniLevel()
    {
        // Returns the first open level whose rank field isn't "3", or 1 if there is none. For
        // example, with "1|1|3|0" and "2|1|1|0", it returns 2.
        int level = 1;
        for (int i = 0, length = pListLevel.Count; i < length; i++)
        {
            string[] lText = pListLevel[i].Split(new char[] { '|' });
            if (!lText[2].Equals("3") && lText[1].Equals("1"))
            {
                return int.Parse(lText[0]);
            }
        }
        return level;
    }

    /// <summary>
    /// 是否无尽模式
    /// </summary>
    public bool IsEndLessMode(out int levelIndex)
    {
        // A selection of 0 means endless mode with index 0; a positive one is a normal level
        // index; a negative value, such as -1, returns false with index 0.
        bool isEndlessMode = false;
        levelIndex = 0;
        if (pCurSelectLevel == 0)
        {
            levelIndex = 0;
            isEndlessMode = true;
        }
        else if (pCurSelectLevel > 0)
        {
            levelIndex = pCurSelectLevel;
            isEndlessMode = false;
        }
        return isEndlessMode;
    }
    /// <summary>
    /// 开启所有关卡
    /// </summary>
    public void OpenAllLevel()
    {
        // Each level goes through SetLevelUnLock with default arguments, so opening all levels
        // also resets every stored rank and trial flag to 0.
        for (int i = 0, length = pListLevel.Count; i < length; i++)
        {
            string[] lText = pListLevel[i].Split(new char[] { '|' });
            SetLevelUnLock(int.Parse(lText[0]));
        }
    }
    /// <summary>
    /// 获得关卡距离
    /// </summary>
    public int GetRoadLength()
    {
        // Values below 1 are logged but still returned unchanged.
        int length = SceneSectionManager.Instance.GetLevelLength();
        if (length < 1)
        {
            Debug.LogError("道路长度必须大于0");
        }

        return length;
    }


    /// <summary>
    /// 是否所有可升级车都已满级
    /// </summary>
    private bool IsAllCMCarMax()
    {
        // Stays true only if every configured car has all four current levels at or above the
        // config maximum; it stops at the first shortfall, and an empty car config gives true.
        bool ret = true;

        List<int> IDList = new List<int>(ConfigDataT<CMCarData>.dataMap.Keys);
        CMCarBase carBase = null;
        for (int i = 0, length = IDList.Count; i < length; i++)
        {
            carBase = GetCMCarBase(IDList[i]);
            if (carBase.pCurAcceLvl < ConfigDataT<CMCarData>.dataMap[carBase.pId].pMaxAcceLvl)
            {
                ret = false;
                break;
            }

            if (carBase.pCurSpeedLvl < ConfigDataT<CMCarData>.dataMap[carBase.pId].pMaxSpeedLvl)
            {
                ret = false;
                break;
            }

            if (carBase.pCurNO2Lvl < ConfigDataT<CMCarData>.dataMap[carBase.pId].pMaxNO2Lvl)
            {
                ret = false;
                break;
            }

            if (carBase.pCurDefLvl < ConfigDataT<CMCarData>.dataMap[carBase.pId].pMaxDefLvl)
            {
                ret = false;
                break;
            }
        }

        return ret;
    }

    /// <summary>
    /// 获取可升级车的基础数据
    /// </summary>
    public CMCarBase GetCMCarBase(int id)
    {
        // A car that isn't found is returned with CMCarBase's default values after the error is
        // logged.
        CMCarBase info = new CMCarBase();
        PropertyInfo[] pis = info.GetType().GetProperties();
        for (int i = 0; i < pListCar.Count; i++)
        {
            int _id = int.Parse(pListCar[i].Split(new char[] { '|' })[0]);
            if (_id == id)
            {
                for (int j = 0; j < pis.Length; j++)
                {
                    if (pis[j].PropertyType == typeof(int))
                    {
                        // Split field j fills property j, so the property order must match the
                        // stored order; properties that aren't int are skipped but still use up
                        // their index.
                        pis[j].SetValue(info, int.Parse(pListCar[i].Split(new char[] { '|' })[j]), null);
                    }
                }
                break;
            }
            else if (i == pListCar.Count - 1)
            {
                Debug.LogError("这个车不在可升级列表中 ID=" + id);
            }
        }
        return info;
    }
    /// <summary>
    /// 设置可升级车的基础数据
    /// </summary>
    public void SetCMCarBase(CMCarBase infoBase)
    {
        // Rebuilds the matching entry from the properties of infoBase, in GetProperties order,
        // joined by pipes; the entry is found by pId.
        StringBuilder stb = new StringBuilder();
        PropertyInfo[] pis = infoBase.GetType().GetProperties();
        for (int i = 0; i < pListCar.Count; i++)
        {
            int _id = int.Parse(pListCar[i].Split(new char[] { '|' })[0]);
            if (_id == infoBase.pId)
            {
                stb.Remove(0, stb.Length);
                for (int j = 0; j < pis.Length; j++)
                {
                    if (j != pis.Length - 1)
                    {
                        stb.Append(pis[j].GetValue(infoBase, null) + "|");
                    }
                    else
                    {
                        stb.Append(pis[j].GetValue(infoBase, null).ToString());
                    }
                }
                pListCar[i] = stb.ToString();
                break;
            }
            else if (i == pListCar.Count - 1)
            {
                Debug.LogError("这个道具不在可升级列表中 ID=" + infoBase.pId);
            }
        }
    }
    /// <summary>
    /// 获取随机可升级车的基础数据
    /// </summary>
    public CMCarBase GetRandomCMCarBase(int minLevel = 1, int id = 16101)
    {
        CMCarBase carBase = new CMCarBase();
        carBase.pId = id;
        if (minLevel < 1)
        {
            minLevel = 1;
        }
        // Unity's integer Random.Range excludes the upper bound, hence maxLevel + 1. For example,
        // minLevel 0 is raised to 1 and each stat falls in 1 to 15.
        int maxLevel = 15;
        carBase.pCurAcceLvl     = UnityEngine.Random.Range(minLevel, maxLevel + 1);
        carBase.pCurSpeedLvl    = UnityEngine.Random.Range(minLevel, maxLevel + 1);
        carBase.pCurNO2Lvl      = UnityEngine.Random.Range(minLevel, maxLevel + 1);
        carBase.pCurDefLvl      = UnityEngine.Random.Range(minLevel, maxLevel + 1);

        return carBase;
    }
    /// <summary>
    /// 获取可升级车的基础数据
    /// </summary>
    public CMCarBase GetCMCarBaseSetData(int id = 16101, int _speedLvl = 1, int _accLvl = 1, int _no2Lvl = 1, int _defLvl = 1)
    {
        // Only builds a value; pListCar isn't touched until it is passed to SetCMCarBase.
        return new CMCarBase() 
        {
            pId         = id,
            pCurAcceLvl = _accLvl,
            pCurSpeedLvl= _speedLvl,
            pCurNO2Lvl  = _no2Lvl,
            pCurDefLvl  = _defLvl,
        };
    }

    /// <summary>
    /// 获取车是否解锁
    /// </summary>
    public bool GetUnLockCar(int id)
    {
        // Ids are compared as strings; an unknown car returns false after logging.
        bool isHad = false;
        for (int i = 0, length = pListHadCar.Count; i < length; i++)
        {
            string[] dText = pListHadCar[i].Split(new char[] { '|' });
            if (dText[0].Equals(id.ToString()))
            {
                isHad = dText[1].Equals("1");
                break;
            }
            else if (i == length - 1)
            {
                Debug.LogError("不存在该车辆在拥有车列表,id=" + id);
            }
        }
        return isHad;
    }
    /// <summary>
    /// 设置车为拥有车辆
    /// </summary>
    public void SetUnLockCar(int id)
    {
        for (int i = 0, length = pListHadCar.Count; i < length; i++)
        {
            string[] dText = pListHadCar[i].Split(new char[] { '|' });
            if (dText[0].Equals(id.ToString()))
            {
                // Marks the car owned, then unlocks the role that config names for it, if any.
                // SetRoleUnlock may call back here for that role's car, but the role is already
                // flagged by then, so the chain stops.
                pListHadCar[i] = dText[0] + "|" + 1;
                int roleID = ConfigDataT<CMCarData>.dataMap[id].pRoleId;
                if (roleID != 0 && !GetRoleUnlock(roleID))
                {
                    SetRoleUnlock(roleID);
                }
                break;
            }
            else if (i == length - 1)
            {
                Debug.LogError("不存在该车辆在拥有车列表,id=" + id);
            }
        }
    }
    #endregion

    #region 每个关卡的次数
    /// <summary>
    /// 获取每个关卡次数记录
    /// </summary>
    public Dictionary<int, int> GetLevelCount()
    {
        // Entries that don't split into exactly two parts are skipped; a duplicate level id would
        // make Dictionary.Add throw an ArgumentException.
        Dictionary<int, int> dicCount = new Dictionary<int, int>();
        for (int i = 0, length = pLevelOrderCount.Count; i < length; i++)
        {
            string[] temps = pLevelOrderCount[i].Split(new char[] { '|' });
            if (temps.Length == 2)
            {
                dicCount.Add(int.Parse(temps[0]), int.Parse(temps[1]));
            }
        }
        return dicCount;
    }
    /// <summary>
    /// 保存关卡次数记录
    /// </summary>
    public void SaveLevelCount(Dictionary<int, int> data)
    {
        // Replaces the list as a whole, so levels missing from data are dropped.
        List<string> list = new List<string>();
        foreach (KeyValuePair<int, int> kv in data)
        {
            list.Add(kv.Key + "|" + kv.Value);
        }
        pLevelOrderCount = list;
    }
    #endregion


    #region 排行相关
    /// <summary>
    /// 获取排行前20
    /// </summary>
    public Dictionary<int, string> GetRankTop20(out int rank)
    {
        // Rank stays 1000 when the player's best distance is below every listed score.
        rank = 1000;
        Dictionary<int, string> dic = new Dictionary<int, string>();
        bool addMyRank = false;
        for (int i = 0, length = pListRank.Count; i < length; i++)
        {
            string[] dText = pListRank[i].Split(new char[] { '|' });
            int rid = int.Parse(dText[0]);
            int score = int.Parse(dText[1]);
            string name = dText[2];

            // The player is inserted under key -1 just before the first entry whose score is at or
            // below pBestEndlessDis, so a tie places the player first. For example, with scores
            // 900, 800 and 700 and a best of 850, rank becomes 2 and the order is 900, player,
            // 800, 700.
            if (!addMyRank && pBestEndlessDis >= score)
            {
                rank = i + 1;
                addMyRank = true;
                // Both additions respect the pMaxRankItem cap separately, so near the cap the
                // player can be added while that entry is dropped.
                if (dic.Count < GlobalInitValue.pMaxRankItem)
                {
                    dic.Add(-1, pBestEndlessDis + "|" + pRankName);
                }
                if (dic.Count < GlobalInitValue.pMaxRankItem)
                {
                    dic.Add(rid, score + "|" + name);
                }
            }
            else if (dic.Count < GlobalInitValue.pMaxRankItem)
            {
                dic.Add(rid, score + "|" + name);
            }
        }
        return dic;
    }
    /// <summary>
    /// 获取排名id的排行
    /// </summary>
    public int GetRankRecord(int rankVal)
    {
        // Looks an entry up by its rank id (field 0) and returns its score, or 0 after logging.
        int score = 0;
        for (int i = 0, length = pListRank.Count; i < length; i++)
        {
            string[] dText = pListRank[i].Split(new char[] { '|' });
            int rankValue = int.Parse(dText[0]);
            if (rankVal == rankValue)
            {
                score = int.Parse(dText[1]);
                break;
            }
            else if (i == length - 1)
            {
                Debug.LogError("没有该排名信息 排名id=" + rankVal);
            }
        }
        return score;
    }
    /// <summary>
    /// 获取从大到小排序
    /// </summary>
    public int CompareByBig(int x, int y)
    {
        // Reverses the usual comparison to sort in descending order. For example, (3, 5) gives
        // 5.CompareTo(3) = 1, so 3 sorts after 5.
        return y.CompareTo(x);
    }
    /// <summary>
    /// 重置领取排行奖励时间
    /// </summary>
    public void ResetRankAwardTime()
    {
        // Clears the claimed flag, restarts the award period from now, and saves at once.
        pIsGetRankAward = false;
        pOpenRankTime = TimeManager.Instance.pNewDate.ToString();
        Save();
    }
    /// <summary>
    /// 刷新排行
    /// </summary>
    public void RefreshRank()
    {
        // The dictionary is keyed by score and holds names as values, which keeps scores unique.
        Dictionary<int, string> dic = new Dictionary<int, string>();
        for (int i = 0, length = pListRank.Count; i < length; i++)
        {
            string[] dText = pListRank[i].Split(new char[] { '|' });
            int dScore = int.Parse(dText[1]);
            // Scores at or below pMaxRankTopScore get a random 500 to 999 added, redrawn until the
            // new score isn't already a key; scores above that line keep their value.
            if (dScore <= GlobalInitValue.pMaxRankTopScore)
            {
                int num = 0;
                do
                {
                    num = UnityEngine.Random.Range(500, 1000);
                } while (dic.ContainsKey(dScore + num));
                dScore += num;
            }
            dic.Add(dScore, dText[2]);
        }
        List<int> listNum = new List<int>(dic.Keys);
        // The scores are re-sorted from high to low and the list is rebuilt, so rank ids are
        // renumbered from 1 and names follow their scores.
        listNum.Sort(CompareByBig);
        pListRank.Clear();
        for (int i = 1, length = listNum.Count; i <= length; i++)
        {
            string info = i + "|" + listNum[i - 1] + "|" + dic[listNum[i - 1]];
            pListRank.Add(info);
        }
    }
    #endregion

    #region 任务相关
    /// <summary>
    /// 是否包含任务ID
    /// </summary>
    public bool HasTaskID(int id)
    {
        // Checks the id list only, not pListTask.
        return pListCurTaskID.Contains(id);
    }
    /// <summary>
    /// 设置任务为完成状态
    /// </summary>
    public void SetTaskFinish(int id)
    {
        // Ids not among today's tasks are logged and ignored; a match keeps its target and sets
        // the third field to 1.
        if (!pListCurTaskID.Contains(id))
        {
            Debug.Log("当前下发的任务不存在该ID=" + id);
            return;
        }
        for (int i = 0, length = pListTask.Count; i < length; i++)
        {
            string[] dText = pListTask[i].Split(new char[] { '|' });
            if (dText[0].Equals(id.ToString()))
            {
                pListTask[i] = dText[0] + "|" + dText[1] + "|" + 1;
            }
        }
    }
    /// <summary>
    /// 获取任务是否完成
    /// </summary>
    public bool GetTaskFinish(int id)
    {
        bool isFinish = false;
        // Returns false for an id that isn't among the current tasks.
        if (!pListCurTaskID.Contains(id))
        {
            Debug.Log("当前下发的任务不存在该ID=" + id);
            return false;
        }
        for (int i = 0, length = pListTask.Count; i < length; i++)
        {
            string[] dText = pListTask[i].Split(new char[] { '|' });
            if (dText[0].Equals(id.ToString()))
            {
                isFinish = dText[2].Equals("1");
            }
        }
        return isFinish;
    }
    /// <summary>
    /// 获取任务目标
    /// </summary>
    public int GetTaskTarget(int id)
    {
        int tar = 0;
        // Returns 0 for a task that isn't current; otherwise it returns the target drawn in
        // InitListTask.
        if (!pListCurTaskID.Contains(id))
        {
            Debug.Log("当前下发的任务不存在该ID=" + id);
            return 0;
        }
        for (int i = 0, length = pListTask.Count; i < length; i++)
        {
            string[] dText = pListTask[i].Split(new char[] { '|' });
            if (dText[0].Equals(id.ToString()))
            {
                tar = int.Parse(dText[1]);
            }
        }
        return tar;
    }
    #endregion

    #region 每日信息
    /// <summary>
    /// 获取每日信息数据
    /// </summary>
    public int GetResetInfo(EGlobalResetDayInfo info)
    {
        // The enum overload casts to its integer value and uses the same colon-separated lookup.
        return GetResetInfo((int)info);
    }
    /// <summary>
    /// 获取每日信息数据
    /// </summary>
    public int GetResetInfo(int id)
    {
        int num = 0;
        for (int i = 0, length = pListResetInfo.Count; i < length; i++)
        {
            string[] dText = pListResetInfo[i].Split(new char[] { ':' });
            if (dText[0].Equals(id.ToString()))
            {
                num = int.Parse(dText[1]);
                break;
            }
            else if (i == length - 1)
            {
                Debug.LogError("不存在每日信息列表中Id=" + id);
            }
        }
        return num;
    }
    /// <summary>
    /// 设置每日信息，info-2 num 1 表示加1
    /// </summary>
    public void SetResetInfo(EGlobalResetDayInfo info, int num)
    {
        SetResetInfo((int)info, num);
    }
    /// <summary>
    /// 设置每日信息，id-2 num 1 表示加1
    /// </summary>
    public void SetResetInfo(int id, int num)
    {
        for (int i = 0, length = pListResetInfo.Count; i < length; i++)
        {
            string[] dText = pListResetInfo[i].Split(new char[] { ':' });
            if (dText[0].Equals(id.ToString()))
            {
                // Adds the absolute value, so the counter only goes up. For example, "2:3" with
                // num -1 becomes "2:4"; counters drop back to 0 only through InitListResetInfo.
                int value = int.Parse(dText[1]) + Mathf.Abs(num);
                pListResetInfo[i] = dText[0] + ":" + value;
                break;
            }
            else if (i == length - 1)
            {
                Debug.LogError("不存在每日信息列表中Id=" + id);
            }
        }
    }
    #endregion

    #region 重置每小时玩具次数信息

    /// <summary>
    /// 是否签到
    /// </summary>
    public bool IsCanSign()
    {
        // Signing is allowed when the stored sign date falls on a different calendar day than now.
        // For example, a sign at 23:59 yesterday and a check at 00:01 today gives true.
        bool isSign = false;
        DateTime curTime = TimeManager.Instance.pNewDate;
        DateTime signTime;
        // Parses with the current culture first and falls back to the invariant culture; if that
        // also fails, DateTime.Parse throws a FormatException.
        if (!DateTime.TryParse(pPreSignDate, out signTime))
        {
            signTime = DateTime.Parse(pPreSignDate, System.Globalization.CultureInfo.InvariantCulture);
        }
        if (signTime.DayOfYear != curTime.DayOfYear || signTime.Year != curTime.Year)
        {
            isSign = true;
        }
        return isSign;
    }
    /// <summary>
    /// 任务刷新(含每日玩具次数)
    /// </summary>
    public void RefreshTask()
    {
        // On the first call of a new calendar day, this zeroes the daily counters, redraws the
        // five tasks, stamps the date and saves; on the same day it does nothing.
        DateTime preDate = DateTime.Parse(pTaskRefreshDate);
        DateTime curTime = TimeManager.Instance.pNewDate;
        if (preDate.Year != curTime.Year || preDate.DayOfYear != curTime.DayOfYear)
        {
            InitListResetInfo();
            InitListTask();
            pTaskRefreshDate = curTime.ToString();
            Save();
        }
    }
    #endregion

    #region 每日提示玩具次数
    /// <summary>
    /// Ids are hours 0 to 23; it returns true once SetFreeToyTip has set that hour's flag.
    /// </summary>
    public bool GetFreeToyTip(int id)
    {
        bool isTip = false;
        for (int i = 0, length = pListFreeToyTip.Count; i < length; i++)
        {
            string[] lText = pListFreeToyTip[i].Split(new char[] { '|' });
            if (lText[0].Equals(id.ToString()))
            {
                if (lText[1].Equals("1"))
                {
                    isTip = true;
                }
                break;
            }
            else if (i == length - 1)
            {
                Debug.LogError("时间id需要在0-23小时内,id=" + id);
            }
        }
        return isTip;
    }
    /// <summary>
    /// Sets the hour's flag to 1; only InitListFreeToyTip clears the flags again.
    /// </summary>
    public void SetFreeToyTip(int id)
    {
        for (int i = 0, length = pListFreeToyTip.Count; i < length; i++)
        {
            string[] lText = pListFreeToyTip[i].Split(new char[] { '|' });
            if (lText[0].Equals(id.ToString()))
            {
                pListFreeToyTip[i] = lText[0] + "|" + 1;
                break;
            }
            else if (i == length - 1)
            {
                Debug.LogError("时间id需要在0-23小时内,id=" + id);
            }
        }
    }
    #endregion

    #region 无尽模式解锁
    /// <summary>
    /// 获取无尽模式
    /// </summary>
    public bool GetEndlessOpen()
    {
        // Endless mode counts as open when special level 3 is unlocked; the pIsEndlessOpen field
        // isn't read here.
        return GetUniqueLevelUnLock(3);
    }
    #endregion

    #region 特殊关卡
    /// <summary>
    /// 获取特殊关卡是否解锁
    /// </summary>
    public bool GetUniqueLevelUnLock(int id)
    {
        bool isUnLock = false;

        for (int i = 0, length = pListUniqueLevel.Count; i < length; i++)
        {
            string[] lText = pListUniqueLevel[i].Split(new char[] { '|' });
            if (lText[0].Equals(id.ToString()))
            {
                // Only the unlock field is read; an unknown id returns false after logging.
                isUnLock = lText[1].Equals("1") ? true : false;
                break;
            }
            else if (i == length - 1)
            {
                Debug.LogError("特殊关卡列表不存在该ID=" + id);
            }
        }
        return isUnLock;
    }
    /// <summary>
    /// 设置特殊关卡解锁
    /// </summary>
    public void SetUniqueLevelUnLock(int id)
    {
        for (int i = 0, length = pListUniqueLevel.Count; i < length; i++)
        {
            string[] lText = pListUniqueLevel[i].Split(new char[] { '|' });
            if (lText[0].Equals(id.ToString()))
            {
                // Keeps the stored exp field while setting the unlock flag.
                pListUniqueLevel[i] = lText[0] + "|" + 1 + "|" + lText[2];
                break;
            }
            else if (i == length - 1)
            {
                Debug.LogError("特殊关卡列表不存在该ID=" + id);
            }
        }
    }
    /// <summary>
    /// 获取特殊关卡经验
    /// </summary>
    public int GetUniqueLevelExp(int id)
    {
        int exp = 0;
        for (int i = 0, length = pListUniqueLevel.Count; i < length; i++)
        {
            string[] lText = pListUniqueLevel[i].Split(new char[] { '|' });
            if (lText[0].Equals(id.ToString()))
            {
                exp = int.Parse(lText[2]);
                break;
            }
            else if (i == length - 1)
            {
                Debug.LogError("特殊关卡列表不存在该ID=" + id);
            }
        }
        return exp;
    }

    /// <summary>
    /// 设置特殊关卡等级(通过排名添加经验)
    /// </summary>
    public void SetUniqueLevelByRank(int id, int raceRank)
    {
        // The experience comes from pWinLevelExp indexed by the current difficulty; raceRank is
        // only checked for being negative and doesn't change the amount.
        int level = ActivityOnlineCtl.Instance.pLevelDiffculty;
        if (level >= GlobalInitValue.pWinLevelExp.Length || raceRank < 0)
        {
            Debug.LogError(string.Format("等级不符合规则，应在{0}~{1}之间", 0, GlobalInitValue.pWinLevelExp.Length));
            return;
        }
        int exp = GlobalInitValue.pWinLevelExp[level];
        SetUniqueLevelExpByExp(id, exp);
    }
    /// <summary>
    /// 设置特殊关卡等级(通过增加经验)
    /// </summary>
    public void SetUniqueLevelExpByExp(int id, int expVal)
    {
        for (int i = 0, length = pListUniqueLevel.Count; i < length; i++)
        {
            string[] lText = pListUniqueLevel[i].Split(new char[] { '|' });
            if (lText[0].Equals(id.ToString()))
            {
                // Adds expVal to the stored exp, with no cap, and keeps the unlock flag as it is.
                int exp = int.Parse(lText[2]) + expVal;
                pListUniqueLevel[i] = lText[0] + "|" + lText[1] + "|" + exp;
                break;
            }
            else if (i == length - 1)
            {
                Debug.LogError("特殊关卡列表不存在该ID=" + id);
            }
        }
    }
    /// <summary>
    /// 获取特殊关卡等级
    /// </summary>
    public int GetUniqueLevelRank(int id)
    {
        int rank = 0;
        int exp = 0;
        for (int i = 0, length = pListUniqueLevel.Count; i < length; i++)
        {
            string[] lText = pListUniqueLevel[i].Split(new char[] { '|' });
            if (lText[0].Equals(id.ToString()))
            {
                exp = int.Parse(lText[2]);
                break;
            }
            else if (i == length - 1)
            {
                Debug.LogError("特殊关卡列表不存在该ID=" + id);
            }
        }
        // The rank is one plus the index of the first threshold above exp, or the array length if
        // exp reaches every threshold. For example, with thresholds 100, 300, 600, 1000 and 1500,
        // exp 250 gives 2 and exp 2000 gives 5.
        for (int i = 0, length = GlobalInitValue.pLevelRankNeedExp.Length; i < length; i++)
        {
            if (exp < GlobalInitValue.pLevelRankNeedExp[i])
            {
                rank = i + 1;
                break;
            }
            else if (i == length - 1)
            {
                rank = length;
            }
        }
        return rank;
    }
    /// <summary>
    /// 开启所有特殊关卡
    /// </summary>
    public void OpenUniqueAllLevel()
    {
        // Unlocks every special level and sets it to the maximum exp.
        for (int i = 0, length = pListUniqueLevel.Count; i < length; i++)
        {
            string[] lText = pListUniqueLevel[i].Split(new char[] { '|' });
            PrivateSetUniqueLevelMaxExp(int.Parse(lText[0]));
        }
    }
    /// <summary>
    /// 设置特殊关卡5级(开启使用)
    /// </summary>
    private void PrivateSetUniqueLevelMaxExp(int id)
    {
        // Uses the last threshold as the exp; since it isn't below itself, GetUniqueLevelRank
        // gives the top rank for that exp.
        int exp = GlobalInitValue.pLevelRankNeedExp[GlobalInitValue.pLevelRankNeedExp.Length - 1];
        for (int i = 0, length = pListUniqueLevel.Count; i < length; i++)
        {
            string[] lText = pListUniqueLevel[i].Split(new char[] { '|' });
            if (lText[0].Equals(id.ToString()))
            {
                pListUniqueLevel[i] = lText[0] + "|" + 1 + "|" + exp;
                break;
            }
        }
    }
    #endregion

    #region 假日
    /// <summary>
    /// 获取假日领取状态(ID)
    /// </summary>
    public bool GetHolidayAward(int id)
    {
        // Unlike most getters here, an unknown id returns false without logging.
        bool isReceive = false;
        for (int i = 0, length = pListHolidayAward.Count; i < length; i++)
        {
            string[] lText = pListHolidayAward[i].Split(new char[] { '|' });
            if (lText[0].Equals(id.ToString()))
            {
                isReceive = lText[1].Equals("1");
                break;
            }
        }
        return isReceive;
    }
    /// <summary>
    /// 设置假日领取状态
    /// </summary>
    public void SetHolidayAward(int id)
    {
        // There is no break, so every entry with this id is marked claimed.
        for (int i = 0, length = pListHolidayAward.Count; i < length; i++)
        {
            string[] lText = pListHolidayAward[i].Split(new char[] { '|' });
            if (lText[0].Equals(id.ToString()))
            {
                pListHolidayAward[i] = lText[0] + "|" + 1;
            }
        }
    }
    /// <summary>
    /// 获取假日任务目标(ID)
    /// </summary>
    public void GetHolidayTaskCurTarget(int id, out int curNum, out int targetNum)
    {
        // Both outputs stay 0 when the id isn't found; entries are "id|current|target".
        curNum = 0;
        targetNum = 0;
        for (int i = 0, length = pListHolidayTask.Count; i < length; i++)
        {
            string[] lText = pListHolidayTask[i].Split(new char[] { '|' });
            if (lText[0].Equals(id.ToString()))
            {
                curNum = int.Parse(lText[1]);
                targetNum = int.Parse(lText[2]);
                break;
            }
        }
    }
    /// <summary>
    /// 设置假日任务累积(ID)
    /// </summary>
    public void SetHolidayTaskCur(int id, int num = 1)
    {
        for (int i = 0, length = pListHolidayTask.Count; i < length; i++)
        {
            string[] lText = pListHolidayTask[i].Split(new char[] { '|' });
            if (lText[0].Equals(id.ToString()))
            {
                // Adds num, which defaults to 1 and may be negative, with no clamp, and keeps the
                // target field.
                int cur = int.Parse(lText[1]) + num;
                pListHolidayTask[i] = lText[0] + "|" + cur + "|" + lText[2];
                break;
            }
        }
    }
    /// <summary>
    /// 设置假日任务目标(ID)
    /// </summary>
    public void SetHolidayTaskTarget(int id, int target)
    {
        for (int i = 0, length = pListHolidayTask.Count; i < length; i++)
        {
            string[] lText = pListHolidayTask[i].Split(new char[] { '|' });
            if (lText[0].Equals(id.ToString()))
            {
                pListHolidayTask[i] = lText[0] + "|" + lText[1] + "|" + target;
                break;
            }
        }
    }
    /// <summary>
    /// 重置假日信息
    /// </summary>
    public void ResetHolidayInfo()
    {
        // Rebuilds both holiday lists with ten fresh entries, tasks as "i|0|0" and awards as
        // "i|0", which drops any earlier progress.
        ResetHolidayTask();
        ResetHolidayAward();
    }
    /// <summary>
    /// 重置任务
    /// </summary>
    private void ResetHolidayTask()
    {
        pListHolidayTask = new List<string>();
        for (int i = 1; i <= 10; i++)
        {
            pListHolidayTask.Add(i + "|" + 0 + "|" + 0);
        }
    }
    /// <summary>
    /// 重置领取
    /// </summary>
    private void ResetHolidayAward()
    {
        pListHolidayAward = new List<string>();
        for (int i = 1; i <= 10; i++)
        {
            pListHolidayAward.Add(i + "|" + 0);
        }
    }
    #endregion

    #region 经验值记录

    /// <summary>
    /// 记录设置值
    /// </summary>
    public void SetDiffcultyDegree(int type, int raceRank)
    {
        // Type 0 records nothing.
        if (type == 0)
        {
            return;
        }
        if (raceRank >= 3 && raceRank < 0)
        {
            return;
        }
        // The experience depends only on the current difficulty, indexed into pWinLevelExp;
        // out-of-range levels or negative ranks are logged and skipped.
        int level = ActivityOnlineCtl.Instance.pLevelDiffculty;
        if (level >= GlobalInitValue.pWinLevelExp.Length || raceRank < 0)
        {
            Debug.LogError(string.Format("等级不符合规则，应在{0}~{1}之间", 0, GlobalInitValue.pWinLevelExp.Length));
            return;
        }
        int exp = GlobalInitValue.pWinLevelExp[level];
        Debug.Log("经验值=" + exp);
        RecordDegree(type, exp);
    }

    /// <summary>
    /// 记录当前的难度
    /// </summary>
    private void RecordDegree(int type, int exp)
    {
        // Overwrites the single stored record. For example, type 2 with exp 30 becomes "2|30".
        pRecordUniqueDegree = type + "|" + exp;
    }
    #endregion

    #region Save&Load    
    public override void Load()
    {
        base.Load();
        // Runs after the base class load, so the first-game flag is true after every Load,
        // whatever value was saved.
        pIsFirstGame = true;

        // When the selected mode isn't 4101 but car 14101 is selected, the car is replaced by the
        // first entry of MainSceneDef's pCarName.
        if (pInGameModelName != 4101 && pInGameCarName == 14101)
        {
            pInGameCarName = SingletonNoMono<MainSceneDef>.Instance.pCarName[0];
        }
        // An empty refresh date is stamped with the current time and saved, without refreshing the
        // ranks.
        if (string.IsNullOrEmpty(pRefreshRankDate))
        {
            pRefreshRankDate = TimeManager.Instance.pNewDate.ToString();
            Save();
        }
        else
        {
            DateTime curTime = TimeManager.Instance.pNewDate;
            // Parsed with the current culture; on a calendar day different from the stored one,
            // the rank scores are refreshed and the new date is saved.
            DateTime preTime = DateTime.Parse(pRefreshRankDate);
            if (curTime.Year != preTime.Year || curTime.DayOfYear != preTime.DayOfYear)
            {
                RefreshRank();
                pRefreshRankDate = TimeManager.Instance.pNewDate.ToString();
                Save();
            }
        }
        // Runs last, so a version step that rebuilds the rank list replaces any refresh done
        // above.
        Version();
    }
    /// <summary>
    /// 版本监测
    /// </summary>
    private void Version()
    {
        int isChange = 0;
        // The checks are chained, so one call takes 107 to 200 and then to 201; any other version
        // is left as it is.
        if (pCurVersion == 107)
        {
            pCurVersion = 200;
            isChange++;
        }
        if (pCurVersion == 200)
        {
            pCurVersion = 201;
            // Moving from 200 to 201 discards the current rank list and draws a new one with 100
            // random scores.
            InitListRank();

            isChange++;
        }

        // Saves once, and only when at least one version step ran.
        if (isChange > 0)
        {
            Save();
        }
    }
    private void TestLog()
    {
    }
    #endregion
}
