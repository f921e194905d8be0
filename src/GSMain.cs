/// <summary>
/// The main menu: the showroom scene behind the menu panel, with the menu music.
/// </summary>
public class GSMain : GameState
{
    public GSMain()
    {
        mGameMode = EGameMode.UI;
        mGameState = EGameState.GSMain;
    }

    protected override void OnActivity()
    {
        base.OnActivity();
        // The scene first: the panel shows the roles and cars the scene holds.
        CreateAndGetUIPage<CMMainScene>().Show();
        CreateAndGetUIPage<CMMainPanel>().Show();
        SEHAudioManager.Instance.PlayAudio(AudioNameDef.Background, true, true, AudioType.BgMusic);
    }

    protected override void OnGameStateGoingUnload()
    {
        base.OnGameStateGoingUnload();
        CMMainPanel panel = GetUIPage<CMMainPanel>();
        if (panel.pIsShow)
            panel.Hide();
        CMMainScene scene = GetUIPage<CMMainScene>();
        if (scene.pIsShow)
            scene.Hide();
        // The level select the race was started from closes with the menu.
        CMLevelPanel levelPanel = GetUIPage<CMLevelPanel>();
        if (levelPanel != null)
            levelPanel.Hide();
    }
}
