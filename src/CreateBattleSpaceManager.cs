/// <summary>
/// The battle space of the older framework (the stage whose distances GameData keeps as
/// Battle*Distance, the lottery stage among them); GSB2E and GSB2G leave it.
/// </summary>
public class CreateBattleSpaceManager
{
    private static CreateBattleSpaceManager mInstance = null;

    public static CreateBattleSpaceManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new CreateBattleSpaceManager();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Leaves the battle space: its distances are over.
    /// </summary>
    public void ExitGameScene()
    {
        GameData.Instance.BattleDistance = 0f;
        GameData.Instance.LastDistance = 0f;
        GameData.Instance.BattleEndDistance = 0f;
    }
}
