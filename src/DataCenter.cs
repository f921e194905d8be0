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
        PlayerData = new DLPlayerData();
        PlayerData.Load();
        PassData = new PassDataHandle();
    }

    public DLPlayerData PlayerData { get; private set; }

    public PassDataHandle PassData { get; set; }
}
