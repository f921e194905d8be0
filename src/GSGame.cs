using UnityEngine;

/// <summary>
/// A pass of the older framework: the player's role runs the pass (DataCenter.PassData); past its
/// end the lottery bonus stage is switched over it (GSLottery, left through GSL2G / GSB2E). Back
/// here with the lottery's goal reached, the pass is won: the next pass is offered by its guide
/// step or by PassInfoPanel.
/// </summary>
public class GSGame : GameState
{
    private bool mIsLottery;

    public GSGame()
        : base()
    {
        mGameMode = EGameMode.NormalGame;
        mGameState = EGameState.GSGame;
    }

    protected override void OnActivity()
    {
        base.OnActivity();
        if (GameData.Instance.pGoalMapID != 0)
        {
            PassWon();
            return;
        }
        GameData.Instance.ResetRun();
        mIsLottery = false;
        DataTable.Role role = RoleService.Instance.CreateRole();
        role.pCurSpeed = SingletonNoMono<DLGameGlobalData>.Instance.runSpeed;
        role.Run();
        CameraManager.Instance.pMainCamera.ReActiveCurrentLogic();
    }

    protected override void OnSystemUpdate(float deltaTime)
    {
        base.OnSystemUpdate(deltaTime);
        DataTable.Role role = RoleService.Instance.GetRunningRole();
        if (mIsLottery || role == null || role.GetPos().z < SingletonNoMono<DLGameGlobalData>.Instance.passLength)
        {
            return;
        }
        mIsLottery = true;
        GameStateManager.Instance.SwitchGS(new GSLottery(mGameMode));
    }

    private void PassWon()
    {
        GameData.Instance.ResetRun();
        RoleService.Instance.ClearRole();
        int pass = ++DataCenter.Instance.PassData.curGamePass;
        if (!GuideManager.Instance.StartGuide(pass))
        {
            CreateAndGetUIPage<PassInfoPanel>(pass).Show();
        }
    }

    protected override void OnGameStateGoingUnload()
    {
        base.OnGameStateGoingUnload();
        RoleService.Instance.ClearRole();
    }
}
