/// <summary>
/// A leaderboard head the player can pick, open once its role is unlocked.
/// </summary>
public class CMRankEditorData : ConfigDataT<CMRankEditorData>
{
    public static readonly string fileName = "Data/XML/CMRankEditorData";

    public int id { get; set; }
    public string pImgBG { get; set; }
    public string pImgHead { get; set; }
    public int pRoleId { get; set; }
}
