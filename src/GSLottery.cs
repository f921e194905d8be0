using UnityEngine;
using DataTable;

public class GSLottery : GameState
{
    //是否成功
    public bool IsWin;

    public GSLottery()
        : base()
    {
        mGameMode = EGameMode.NormalGame;
        mGameState = EGameState.GSLottery;
    }

    public GSLottery(EGameMode mode)
        :base()
    {
        mGameMode = mode;
        mGameState = EGameState.GSLottery;
    }

    protected override void OnActivity()
    {
        base.OnActivity();
        CreateLotterySpace();
    }

    protected override void OnDeactivity()
    {
        base.OnDeactivity();
    }

    protected override void OnSystemUpdate(float deltaTime)
    {
        base.OnSystemUpdate(deltaTime);
        DataTable.Role role = RoleService.Instance.GetRunningRole();
        if (null == role)
        {
            return;
        }
        CalDistance(role.GetPos().z);
        CreateLotterySpaceManager.Instance.Update(deltaTime);
    }

    protected override void OnSystemLateUpdate(float deltaTime)
    {
        base.OnSystemLateUpdate(deltaTime);
        CreateLotterySpaceManager.Instance.LateUpdate(deltaTime);
    }

    protected override void OnGameStateGoingUnload()
    {
        base.OnGameStateGoingUnload();
        ClearRes();
    }
   
    #region privte method

    public void CalDistance(float rolePosZ)
    {
        // Remaining distance is the goal's z minus the role's z, e.g. goal 500 and role 480 give
        // 20, and it goes negative once the role passes the goal.
        GameData.Instance.BattleDistance = CreateLotterySpaceManager.Instance.pEndPoint.z- rolePosZ;
        // LastDistance only follows changes larger than 0.9, so a move from 20 to 19.5 leaves it
        // as it was.
        if (Misc.Abs(GameData.Instance.BattleDistance - GameData.Instance.LastDistance) > 0.9)
        {
            GameData.Instance.LastDistance = GameData.Instance.BattleDistance;
        }
        //消失的距离再远一些 
        GameData.Instance.BattleEndDistance = GameData.Instance.BattleDistance + 4.0f;
        // IsWin makes the switch and ReachGoal run only once, since this check repeats every
        // update after the goal is passed.
        if (GameData.Instance.BattleEndDistance <= 0.0f && !IsWin)
        {
            // Modes other than NormalGame and EndlessGame switch to no stage here, but IsWin is
            // still set.
            switch (mGameMode)
            {
            case EGameMode.NormalGame:
                GameStateManager.Instance.SwitchGS(new GSL2G());
                break;
            case EGameMode.EndlessGame:
                GameStateManager.Instance.SwitchGS(new GSB2E());
                break;
            }
            IsWin = true;
            GameData.Instance.ReachGoal(1009);//到达终点的地图id
        }
    }

    private void CreateLotterySpace()
    {
        //创建游戏场景
        CreateLotterySpaceManager.Instance.CreateGameScene();
        DataTable.Role role = RoleService.Instance.CreateRobot();
        if (null != role)
        {
            role.Fly();
            role.pCurSpeed = 35f;
            // The robot starts 5 units ahead of the lottery start position.
            role.SetPos(CreateLotterySpaceManager.LOTTERY_START_POS + Vector3.forward * 5);
        }
        CameraManager.Instance.pMainCamera.ReActiveCurrentLogic();
        SEHAudioManager.Instance.StopBackground();
        SEHAudioManager.Instance.PlayAudio("background5", CameraManager.Instance.pMainCamera.pCamera.transform, true, true, EnumDataDef.AudioType.BgMusic, 0);
    }

    public void ClearRes()
    {
        RoleService.Instance.ClearRole();
        EnvironmentManager.Instance.ReleaseEnvironment();
        CreateLotterySpaceManager.Instance.ExitGameScene();
    }

    #endregion

    /// <summary>
    /// ClearRes runs both on unload and on destroy, so each call it makes must tolerate being
    /// repeated.
    /// </summary>
    protected override void OnGameStateDestroy()
    {
        base.OnGameStateDestroy();
        ClearRes();
    }
}
