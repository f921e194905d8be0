using System.Collections.Generic;

/// <summary>
/// One role: its voice clips, how it is unlocked (gift pack or shop) and its car.
/// </summary>
public class CMRoleInfoData : ConfigDataT<CMRoleInfoData>
{
    public static readonly string fileName = "Data/XML/CMRoleInfoData";

    public int id { get; set; }
    public List<string> pAudio { get; set; }
    /// <summary>Start-button sprite of a role sold in a gift pack (0: sold in the shop).</summary>
    public int pCostHint { get; set; }
    /// <summary>Start-button sprite of a role sold in the shop.</summary>
    public int pCostValue { get; set; }
    public int pGiftId { get; set; }
    /// <summary>Head sprite on the race HUD.</summary>
    public string pRaceImg { get; set; }
    /// <summary>Shop item unlocked with the role (0: none).</summary>
    public int pSearchId { get; set; }
    /// <summary>Car unlocked with the role (0: none).</summary>
    public int pCarId { get; set; }
}
