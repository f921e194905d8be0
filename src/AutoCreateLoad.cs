/*
 * Loads three editor data tables from JSON: unit paths, unit path descriptions and unit roads.
 * EnableInit scans the unit path entries whose path contains the road prefix and checks each
 * stripped road path against IDDic and the description table. CreateInit is guarded by the
 * InAnalysis flag, which EnableInit also clears.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AutoCreateLoad : MonoBehaviour
{
    public string ID;
    public string Des = string.Empty;
    /// <summary>
    /// Rebuilt empty on every EnableInit call. It is looked up by the road path with the RoadPath
    /// prefix removed.
    /// </summary>
    private Dictionary<string, string> IDDic;

    private string Style = "0";
    private string Lock = "0";
    private Dictionary<string, UnitPathData> PathDataEditor = new Dictionary<string, UnitPathData>();
    private Dictionary<string, UnitPathData> UnitPathDesEditor = new Dictionary<string, UnitPathData>();
    private Dictionary<string, UnitInfoDetail> UnitRoadEditor = new Dictionary<string, UnitInfoDetail>();

    /// <summary>
    /// Prefix that selects road prefabs; for example "Prefabs/GameScene/Road/Bridge" becomes
    /// "Bridge" once it is stripped.
    /// </summary>
    private string RoadPath = "Prefabs/GameScene/Road/";

    /// <summary>
    /// Re-entry guard for CreateInit: a call while it is true returns at once.
    /// </summary>
    bool InAnalysis;
    public void EnableInit()
    {
        IDDic = new Dictionary<string, string>();
        PathDataEditor = GameEditorData.LoadJson_UnitPath();
        UnitPathDesEditor = GameEditorData.LoadJson_UnitPathDes();
        UnitRoadEditor = GameEditorData.LoadJson_UnitRoad("Data/Json/UnitRoad");

        // Only entries whose Path contains RoadPath get past the check. The dictionary key of the
        // path record is then used to look up the description table.
        foreach (var PathData in PathDataEditor)
        {
            if (PathData.Value.Path.Contains(RoadPath))
            {
                string path = PathData.Value.Path.Replace(RoadPath, string.Empty);
                if (!IDDic.ContainsKey(path))
                {
                    if (UnitPathDesEditor.ContainsKey(PathData.Key))
                    {

                    }
                }
            }
        }

        InAnalysis = false;
    }

    public void CreateInit()
    {
        if (InAnalysis)
            return;
        InAnalysis = true;

        InAnalysis = false;
    }
}
