using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lottery bonus stage's space: a stretch of road away from the pass's road, with the prize
/// drawn from LotterySystemData (weighted by each item's randNum out of AllRandom) at its end point;
/// the running role that reaches the prize wins it.
/// </summary>
public class CreateLotterySpaceManager
{
    public static readonly Vector3 LOTTERY_START_POS = new Vector3(1000f, 0f, 0f);

    private const float LOTTERY_LENGTH = 100f;

    private const int LOTTERY_ID = 1;

    private const string SPACE_PATH = "Prefabs/GameScene/Lottery/LotterySpace";

    private const string PRIZE_PATH = "Prefabs/GameScene/Lottery/Prize";

    private static CreateLotterySpaceManager mInstance = null;

    public static CreateLotterySpaceManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new CreateLotterySpaceManager();
            }
            return mInstance;
        }
    }

    private GameObject mPrizeObj;

    /// <summary>
    /// The prize drawn for this stage; null once it is won (or before the stage exists).
    /// </summary>
    private LuckDrawStruct mPrize;

    public Vector3 pEndPoint { get; private set; }

    public void CreateGameScene()
    {
        ExitGameScene();
        pEndPoint = LOTTERY_START_POS + Vector3.forward * LOTTERY_LENGTH;
        EnvironmentManager.Instance.CreateEnvironment(SPACE_PATH, LOTTERY_START_POS);
        mPrize = Draw(LotterySystemData.Instance.GetLotteryReward(LOTTERY_ID), LotterySystemData.Instance.GetAllRandom(LOTTERY_ID));
        mPrizeObj = Object.Instantiate(Resources.Load(PRIZE_PATH)) as GameObject;
        mPrizeObj.name = "Prize_" + mPrize.id;
        mPrizeObj.transform.position = pEndPoint;
    }

    private LuckDrawStruct Draw(List<LuckDrawStruct> rewards, int allRandom)
    {
        int rand = Random.Range(0, allRandom);
        foreach (LuckDrawStruct reward in rewards)
        {
            rand -= reward.randNum;
            if (rand < 0)
            {
                return reward;
            }
        }
        return rewards[rewards.Count - 1];
    }

    /// <summary>
    /// The running role that reached the end point wins the prize: it goes into the player's props.
    /// </summary>
    public void Update(float deltaTime)
    {
        DataTable.Role role = RoleService.Instance.GetRunningRole();
        if (mPrize == null || role == null || role.GetPos().z < pEndPoint.z)
        {
            return;
        }
        DLPlayerData pd = DataCenter.Instance.PlayerData;
        pd.DLPropDataInfo[mPrize.id] = pd.DLPropDataInfo[mPrize.id] + mPrize.num;
        pd.SaveConfigData();
        mPrize = null;
        Object.Destroy(mPrizeObj);
    }

    /// <summary>
    /// The prize box turns while it waits.
    /// </summary>
    public void LateUpdate(float deltaTime)
    {
        if (mPrizeObj != null)
        {
            mPrizeObj.transform.Rotate(0f, 90f * deltaTime, 0f);
        }
    }

    public void ExitGameScene()
    {
        if (mPrizeObj != null)
        {
            Object.Destroy(mPrizeObj);
        }
        mPrizeObj = null;
        mPrize = null;
    }
}
