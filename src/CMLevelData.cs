using System.Collections.Generic;

/// <summary>
/// One race mode: its game type (EGameType), art and the coins of each result star.
/// </summary>
public class CMLevelData : ConfigDataT<CMLevelData>
{
    public static readonly string fileName = "Data/XML/CMLevelData";

    public int id { get; set; }
    public int pLevelType { get; set; }
    public string pImgLevel { get; set; }
    public string pImgSelect { get; set; }
    public string pImgDetail { get; set; }
    public List<int> pPassGet { get; set; }
}
