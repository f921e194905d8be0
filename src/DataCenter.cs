/// <summary>
/// The DL game's data hub: the player's save and the pass progress.
/// </summary>
public class DataCenter
{
    private static DataCenter mInstance = null;

    public static DataCenter Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new DataCenter();
            }
            return mInstance;
        }
    }

    private DataCenter()
    {
        Load();
    }

    /// <summary>
    /// The program's start: the player's save is read anew and the passes start from the first.
    /// </summary>
    public void Load()
    {
        PlayerData = new DLPlayerData();
        PlayerData.Load();
        PassData = new PassDataHandle();
    }

    public DLPlayerData PlayerData { get; private set; }

    public PassDataHandle PassData { get; set; }
}
