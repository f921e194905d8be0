/// <summary>
/// A name of the made-up leaderboard, one per rank 1..100.
/// </summary>
public class CMRankInfoData : ConfigDataT<CMRankInfoData>
{
    public static readonly string fileName = "Data/XML/CMRankInfoData";

    public int id { get; set; }
    public string pName { get; set; }
}
