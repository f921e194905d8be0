/// <summary>
/// The DL game's menu state: the mode-select menu (MELRATECMainPanel) and the pages it opens.
/// </summary>
public class GSSelect : GameState
{
    public GSSelect()
        : base()
    {
        mGameMode = EGameMode.UI;
        mGameState = EGameState.GSSelect;
    }

    protected override void OnActivity()
    {
        base.OnActivity();
        CreateAndGetUIPage<MELRATECMainPanel>().Show();
    }

    protected override void OnGameStateGoingUnload()
    {
        base.OnGameStateGoingUnload();
        MELRATECMainPanel panel = GetUIPage<MELRATECMainPanel>();
        if (panel != null && panel.pIsShow)
        {
            panel.Hide();
        }
    }
}
