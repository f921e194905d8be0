/// <summary>
/// Global values of the DL game (reached through SingletonNoMono&lt;DLGameGlobalData&gt;).
/// </summary>
public class DLGameGlobalData
{
    /// <summary>
    /// Phone credit (yuan, prop 20013) that can be exchanged at most: the largest phone-bill prize,
    /// DLPropDataName.phone100Bill.
    /// </summary>
    public int maxRMBtoexchange = 100;

    /// <summary>
    /// Hearts shown in one row of the HP bar.
    /// </summary>
    public int hpRowMax = 5;

    /// <summary>
    /// Length of one pass that the running role covers in GSGame before the lottery stage.
    /// </summary>
    public float passLength = 300f;

    /// <summary>
    /// Speed of the running role in a pass, as fast as the lottery stage's robot (GSLottery).
    /// </summary>
    public float runSpeed = 35f;
}
