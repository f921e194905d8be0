/// <summary>
/// 碰碰车存档: the selected car (model id 1..7), the level, and the music / sound switches (1 on, 0 off).
/// </summary>
public class PELLEVIKPlayerData : LocalDataBase<PELLEVIKPlayerData>
{
    public int pPlayerID = 1;
    public int pLevel = 1;
    public int pMusic = 1;
    public int pSound = 1;

    private static PELLEVIKPlayerData mInstance = null;
    /// <summary>
    /// Lazily created and loaded from the save; a first start writes the defaults.
    /// </summary>
    public static PELLEVIKPlayerData Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new PELLEVIKPlayerData();
                mInstance.Load();
            }
            return mInstance;
        }
    }
}
