// The level editor's part, done by the host (Unity's editor is not on this machine): the tools of
// GameEditorData add a level, a road and a unit (recorded from an editor scene), save the tables under
// the data path (GAME_DATA_DIR/Data/Resources/Data/Json) and read them back, printing the added rows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;

public static class EditorExample
{
    public static int Run()
    {
        Directory.CreateDirectory(Application.dataPath + "/Resources/Data/Json");
        Dictionary<string, LevelIDData> levels = GameEditorData.LoadJson_LevelID();
        string level = Added(levels, () => GameEditorData.AddJson(ref levels));
        GameEditorData.SaveJson(levels);

        Dictionary<string, RoadIDData> roads = GameEditorData.LoadJson_RoadID(GameEditorData.RoadID_MobilePath);
        string road = Added(roads, () => GameEditorData.AddJson(ref roads));
        GameEditorData.SaveJson(roads, GameEditorData.RoadID_Path);

        // The new unit is recorded from the editor's scene: a road and a coin under UnitRoadParent.
        Dictionary<string, UnitInfoDetail> units = GameEditorData.LoadJson_UnitRoad(GameEditorData.UnitRoad_MobilePath);
        string unit = Added(units, () => GameEditorData.AddJson(ref units, 0));
        Transform parent = new GameObject(GameEditorData.UnitRoadParent).transform;
        Child(Child(parent, GameEditorData.PrefabRoadItem), "30002_Road");
        Child(Child(parent, GameEditorData.PrefabPropItem), "40006_Coin").localPosition = new Vector3(1, 0.5f, 10);
        GameEditorData.SaveJson_Node(unit, ref units);
        GameEditorData.SaveJson(units, GameEditorData.UnitRoad_Path);

        Print("/Resources/Data/Json/LevelID.txt", level);
        Print(GameEditorData.RoadID_Path, road);
        Print(GameEditorData.UnitRoad_Path, unit);
        return 0;
    }

    // The id of the row that add puts into the table.
    static string Added<T>(Dictionary<string, T> table, Action add)
    {
        List<string> before = new List<string>(table.Keys);
        add();
        return table.Keys.First(id => !before.Contains(id));
    }

    // The table read back from the data path: its row count and the row of that id.
    static void Print(string path, string id)
    {
        JsonData rows = GameEditorData.LoadJsonFileStream(path)[0];
        JsonData row = Enumerable.Range(0, rows.Count).Select(i => rows[i]).Single(r => r["ID"].ToString() == id);
        Console.WriteLine(path + " (" + rows.Count + " rows): " + JsonMapper.ToJson(row));
    }

    static Transform Child(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        if (name.Contains("_")) go.AddComponent<BaseBase>();
        return go.transform;
    }
}
