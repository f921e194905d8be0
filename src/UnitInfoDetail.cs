using System.Collections.Generic;

/// <summary>
/// A unit-road layout: its units (road pieces, ids below GameEditorData.RoadDetailMaxID, first;
/// then props) and its prop groups.
/// </summary>
public class UnitInfoDetail
{
    public string Des, Style, Lock;
    public List<UnitInfoData> Data = new List<UnitInfoData>();
    public List<UnitInfoDataGroup> DataGroup = new List<UnitInfoDataGroup>();

    /// <summary>
    /// The prop units (ids above RoadDetailMaxID).
    /// </summary>
    public List<UnitInfoData> GetUnitList()
    {
        return Data.FindAll(d => d.CID.CompareTo(GameEditorData.RoadDetailMaxID) > 0);
    }

    /// <summary>
    /// The road units (ids below RoadDetailMaxID).
    /// </summary>
    public List<UnitInfoData> GetRoadList()
    {
        return Data.FindAll(d => d.CID.CompareTo(GameEditorData.RoadDetailMaxID) < 0);
    }
}
