using System.Collections.Generic;

/// <summary>
/// One car of the garage: its race vehicle, its role, price, stat levels and the stat value and
/// upgrade cost at each level (lists indexed by level).
/// </summary>
public class CMCarData : ConfigDataT<CMCarData>
{
    public static readonly string fileName = "Data/XML/CMCarData";

    public int id { get; set; }
    /// <summary>Race vehicle name ("" for a role racing without one).</summary>
    public string pCarName { get; set; }
    /// <summary>Id of the vehicle's SEHCharacterData row.</summary>
    public int pCharacterId { get; set; }
    /// <summary>Role that comes with the car (0: none).</summary>
    public int pRoleId { get; set; }
    /// <summary>"propId:amount", or "0" when it is not sold for props.</summary>
    public string pBuyCost { get; set; }
    public string pImgName { get; set; }
    public string pImgMain { get; set; }
    public string pCarEffect { get; set; }
    public int pMinSpeedLvl { get; set; }
    public int pMaxSpeedLvl { get; set; }
    public int pMinAcceLvl { get; set; }
    public int pMaxAcceLvl { get; set; }
    public int pMinNO2Lvl { get; set; }
    public int pMaxNO2Lvl { get; set; }
    public int pMinDefLvl { get; set; }
    public int pMaxDefLvl { get; set; }
    public List<float> pGetSpeedVal { get; set; }
    public List<float> pGetAcceVal { get; set; }
    public List<float> pGetNO2Val { get; set; }
    public List<float> pGetDefVal { get; set; }
    /// <summary>"propId*amount" to go up from each level ("" at the top).</summary>
    public List<string> pUpCost { get; set; }
    public float pCamSizeCarPanel { get; set; }
    public List<float> pPosCarPanel { get; set; }
    public List<float> pAngCarPanel { get; set; }
}
