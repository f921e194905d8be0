/// <summary>
/// The ball-run save: the level reached (0 to 5) and the vibrate / music / sound switches (0 off,
/// 1 on); kept through LocalDataBase.
/// </summary>
public class MBPlayerData : LocalDataBase<MBPlayerData>
{
    public int pLevelID;
    public int pVibrate;
    public int pMusic;
    public int pSound;

    private static MBPlayerData mInstance = null;
    /// <summary>
    /// Lazily created with the defaults; Load replaces them with the saved values.
    /// </summary>
    public static MBPlayerData Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new MBPlayerData();
                mInstance.pLevelID = 0;
                mInstance.pVibrate = 1;
                mInstance.pMusic = 1;
                mInstance.pSound = 1;
            }
            return mInstance;
        }
    }
}
