/*
 * Loads, edits and saves the editor's JSON tables: levels, roads, unit placements, unit paths and
 * their descriptions, robot action strings, tasks, load tips, respawn points, way points and
 * way-point groups, lighting and material presets, and prop groups. Most tables are read from a
 * TextAsset by LoadJsonBaseData through Resources.Load and turned into a dictionary keyed by
 * string ID. The SaveJson overloads rebuild manager objects from those dictionaries, serialize
 * them with LitJson and pass the text to SaveJsonBaseData, which overwrites the matching .txt file
 * under Application.dataPath. Most AddJson overloads create an entry at the highest numeric ID
 * plus one, found by GetMaxKey, and copy the fields of that highest entry into it. The rest of the
 * class captures children of the UnitRoadParent scene object as CID and transform strings, and
 * expands '|' and '*' grammar strings into random concrete picks.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using System.Linq;

/// <summary>
/// Static, so every member is shared by all callers. The only state it holds is the public static
/// ID bounds and parent-name strings, which are plain fields and can be reassigned by any code.
/// </summary>
public static class GameEditorData
{
    #region File

    /// <summary>
    /// Write paths. SaveJsonBaseData and LoadJsonFileStream append these to Application.dataPath,
    /// so each one begins with '/' and keeps the .txt extension. Each one pairs with the
    /// *_MobilePath constant further down that names the same asset for Resources.Load.
    /// </summary>
    private const string LevelID_Path = "/Resources/Data/Json/LevelID.txt";
    /// <summary>
    /// Public because the road and unit-road load and save methods take their path as an argument.
    /// The caller picks between the plain file and the _Assist file and must save to the same table
    /// it loaded.
    /// </summary>
    public const string RoadID_Path = "/Resources/Data/Json/RoadID.txt";//工作模式
    public const string RoadIDAssist_Path = "/Resources/Data/Json/RoadID_Assist.txt";//生存模式
    public const string UnitRoad_Path = "/Resources/Data/Json/UnitRoad.txt";//工作模式
    public const string UnitRoadAssist_Path = "/Resources/Data/Json/UnitRoad_Assist.txt";// 生存模式
    private const string Unit_Path = "/Resources/Data/Json/UnitPath.txt";
    /// <summary>
    /// Written only by SaveJsonDes; LoadJson_UnitPathDes reads the same asset through
    /// UnitPathDes_MobilePath.
    /// </summary>
    private const string Unit_PathDes = "/Resources/Data/Json/UnitPathDes.txt";
    private const string UnitRobot_Path = "/Resources/Data/Json/UnitRobot.txt";
    private const string TaskID_Path = "/Resources/Data/Json/TaskID.txt";
    private const string LoadTip_Path = "/Resources/Data/Json/LoadTip.txt";
    private const string TextClass_Path = "/Resources/Data/Json/TextClass.txt";
    private const string RouteID_Path = "/Resources/Data/Json/RouteID.txt";
    private const string BulletID_Path = "/Resources/Data/Json/BulletID.txt";
    public const string MainRoad_Path = "/Resources/Data/Json/MainRoad.txt";
    private const string RebornID_Path = "/Resources/Data/Json/RebornID.txt";
    private const string WayPointID_Path = "/Resources/Data/Json/WayPointID.txt";
    private const string WayPointGroupID_Path = "/Resources/Data/Json/WayPointGroupID.txt";
    private const string PropGroup_Path = "/Resources/Data/Json/PropGroup.txt";

    /// <summary>
    /// Targets of the lighting and material SaveJson overloads. These overloads write in dictionary
    /// enumeration order rather than sorted key order.
    /// </summary>
    private const string LightMap_EditorPath = "/Resources/Data/Json/LightMapEditor.txt";
    private const string Material_EditorPath = "/Resources/Data/Json/MaterialEditor.txt";

    //Mobile
    private const string LevelID_MobilePath = "Data/Json/LevelID";
    /// <summary>
    /// Read paths. They are relative to a Resources folder and have no extension, as Resources.Load
    /// requires. The part after "Data/Json/" matches the file name in the *_Path constant of the
    /// same table.
    /// </summary>
    public const string RoadID_MobilePath = "Data/Json/RoadID";//工作模式
    public const string RoadIDAssist_MobilePath = "Data/Json/RoadID_Assist";//生存模式
    public const string UnitRoad_MobilePath = "Data/Json/UnitRoad";//工作模式
    public const string UnitRoadAssist_MobilePath = "Data/Json/UnitRoad_Assist";// 生存模式
    /// <summary>
    /// LoadJson_UnitPath reads this asset, and SaveJson(Dictionary&lt;string, UnitPathData&gt;)
    /// writes it back through Unit_Path. Both constants name UnitPath.txt.
    /// </summary>
    private const string Unit_MobilePath = "Data/Json/UnitPath";
    private const string UnitPathDes_MobilePath = "Data/Json/UnitPathDes";
    private const string UnitRobot_MobilePath = "Data/Json/UnitRobot";
    private const string TaskID_MobilePath = "Data/Json/TaskID";
    private const string LoadTip_MobilePath = "Data/Json/LoadTip";
    private const string TextClass_MobilePath = "Data/Json/TextClass";
    private const string RouteID_MobilePath = "Data/Json/RouteID";
    private const string BulletID_MobilePath = "Data/Json/BulletID";
    public const string MainRoad_MobilePath = "Data/Json/MainRoad";
    private const string RebornID_MobilePath = "Data/Json/RebornID";
    private const string WayPointID_MobilePath = "Data/Json/WayPointID";
    private const string WayPointGroupID_MobilePath = "Data/Json/WayPointGroupID";
    private const string PropGroup_MobilePath = "Data/Json/PropGroup";

    /// <summary>
    /// Read by LoadJson_LightMap and LoadJson_Material through LoadJsonBaseData.
    /// </summary>
    private const string LightMap_EditorMobilePath = "Data/Json/LightMapEditor";
    private const string Material_EditorMobilePath = "Data/Json/MaterialEditor";



    #endregion

    #region Constant

    public const string Parent = "Parent";
    /// <summary>
    /// Upper bounds, held as strings, that are passed to GetMaxKey(List&lt;string&gt;, string). The
    /// unit AddJson uses 19999 when Type is 0 and 29999 otherwise. The unit-path AddJson uses 39999
    /// when Type is 0 and 49999 otherwise. These are static fields, not constants, so reassigning
    /// one moves where new IDs are placed.
    /// </summary>
    public static string UnitRoadMaxID = 19999.ToString();
    public static string UnitPropMaxID = 29999.ToString();
    public static string RoadDetailMaxID = 39999.ToString();
    public static string PropDetailMaxID = 49999.ToString();
    /// <summary>
    /// Names of scene objects. In this class only UnitRoadParent is looked up, by GameObject.Find
    /// in the SaveJson_Node methods. GameObject.Find only sees active objects, and when none
    /// matches those methods return without changing anything.
    /// </summary>
    public static string LevelIDParent = "LevelIDParent";
    public static string RoadIDParent = "RoadIDParent";
    public static string UnitRoadParent = "UnitRoadParent";
    public const string LevelIDName = "LevelID";
    public const string RoadIDName = "RoadID";
    public const string UnitRoadName = "UnitRoad";
    /// <summary>
    /// Names of the direct children of the UnitRoadParent object. RoadItem children go through
    /// GetSingleData or GetData, and PropItem children go through GetData_WithGroup or GetData.
    /// </summary>
    public const string PrefabPropItem = "PropItem";
    public const string PrefabRoadItem = "RoadItem";
    public const string PrefabNodeEndPoint = "Point/EndPoint";
    /// <summary>
    /// Prefix that marks a PropItem child as a group in GetData_WithGroup. It is matched against
    /// the text before the first '_' or ' ', as in "Group_2" or "Group 2". It is also the prefix of
    /// the name built by the keyed GetData_WithGroup overload.
    /// </summary>
    private static string UnitRoadGroupName = "Group";

    #endregion

    #region 关卡
    /// <summary>
    /// 通过Resources读取Json文件
    /// </summary>
    /// <returns></returns>
    public static Dictionary<string, LevelIDData> LoadJson_LevelID()
    {
        JsonData jd = LoadJsonBaseData(LevelID_MobilePath);
        if (jd == null)
        {
            return null;
        }
        Dictionary<string, LevelIDData> levelIds = new Dictionary<string, LevelIDData>();
        // jd[0] is the first member of the parsed root, which holds the record list. Each record
        // carries an ID and a Data object.
        for (int i = 0; i < jd[0].Count; i++)
        {
            LevelID data = new LevelID();
            data.ID = jd[0][i]["ID"].ToString();
            JsonData jdKey = jd[0][i]["Data"];
            data.Data.Grammar = jdKey["Grammar"].ToString();
            data.Data.Des = jdKey["Des"].ToString();
            JsonData jsonDefault = new JsonData();
            data.Data.SkyID = jsonDefault.ValueStr(jdKey["SkyID"]);
            data.Data.BelongEditor = jsonDefault.ValueStr_Zero(jdKey["BelongEditor"]);
            data.Data.UseAll = jsonDefault.ValueStr_Zero(jdKey["UseAll"]);
            data.Data.RoadCount = jsonDefault.ValueStr_Zero(jdKey["RoadCount"]);
            data.Data.RoadLength = jsonDefault.ValueStr_Zero(jdKey["RoadLength"]);
            data.Data.UseOrder = jsonDefault.ValueStr_Zero(jdKey["UseOrder"]);
            // Dictionary.Add throws ArgumentException if the file holds the same ID twice, so load
            // fails on duplicate IDs.
            levelIds.Add(data.ID, data.Data);
        }
        return levelIds;
    }
    /// <summary>
    /// 存档
    /// </summary>
    /// <param name="IDM"></param>
    public static void SaveJson(Dictionary<string, LevelIDData> IDM)
    {
        LevelIDManager manage = new LevelIDManager();
        List<string> keys = new List<string>(IDM.Keys);
        keys.Sort();
        foreach (string item in keys)
        {
            LevelID data = new LevelID();
            data.ID = item;
            data.Data.Grammar = IDM[item].Grammar;
            data.Data.Des = IDM[item].Des;
            data.Data.SkyID = IDM[item].SkyID;
            data.Data.BelongEditor = IDM[item].BelongEditor;
            data.Data.UseAll = IDM[item].UseAll;
            data.Data.RoadCount = IDM[item].RoadCount;
            data.Data.RoadLength = IDM[item].RoadLength;
            data.Data.UseOrder = IDM[item].UseOrder;
            manage.ManagerList.Add(data);
        }
        SaveJsonBaseData(JsonMapper.ToJson(manage), LevelID_Path);
    }
    /// <summary>
    /// 增加数据
    /// </summary>
    /// <param name="IDM"></param>
    public static void AddJson(ref Dictionary<string, LevelIDData> IDM)
    {
        LevelID data = new LevelID();
        List<string> keys = new List<string>(IDM.Keys);
        // The maximum is numeric, so "10" beats "9" here even though the SaveJson string sort puts
        // "10" first.
        int key = GetMaxKey(keys);
        data.ID = (key + 1).ToString();
        data.Data.Grammar = IDM[key.ToString()].Grammar;
        data.Data.Des = IDM[key.ToString()].Des;
        data.Data.SkyID = IDM[key.ToString()].SkyID;
        data.Data.BelongEditor = IDM[key.ToString()].BelongEditor;
        data.Data.UseAll = IDM[key.ToString()].UseAll;
        data.Data.RoadCount = IDM[key.ToString()].RoadCount;
        data.Data.RoadLength = IDM[key.ToString()].RoadLength;
        data.Data.UseOrder = IDM[key.ToString()].UseOrder;
        IDM.Add(data.ID, data.Data);
    }
    #endregion

    #region 关卡道路 组 链

    /// <summary>
    /// Inverts each road's Group string into lists of roads per group. Group is split on '*', "0"
    /// is skipped, and the road ID is appended to every other group named. Road "7" with Group
    /// "1*3" and road "8" with Group "3" give {"1": ["7"], "3": ["7", "8"]}. A group named twice in
    /// one road's string receives that road twice.
    /// </summary>
    public static Dictionary<string, RoadGroup> LoadJson_RoadGroup(Dictionary<string, RoadIDData> RoadIDManager)
    {
        Dictionary<string, RoadGroup> Group = new Dictionary<string, RoadGroup>();
        foreach (KeyValuePair<string, RoadIDData> item in RoadIDManager)
        {
            List<string> keys = new List<string>(item.Value.Group.Split('*'));
            foreach (string i in keys)
            {
                // "0" marks a road that belongs to no group, so it never becomes a group key.
                if (i.Equals("0"))
                {
                    continue;
                }
                else
                {
                    if (!Group.ContainsKey(i))
                    {
                        Group.Add(i, new RoadGroup());
                        Group[i].Data.Add(item.Key);
                    }
                    else
                    {
                        Group[i].Data.Add(item.Key);
                    }
                }
            }
        }
        return Group;
    }

    /// <summary>
    /// 返回是否重复的道路
    /// </summary>
    /// <param name="RoadIDManager"></param>
    /// <returns></returns>
    public static Dictionary<string, List<string>> LoadJson_RoadChain(Dictionary<string, RoadIDData> RoadIDManager)
    {
        Dictionary<string, List<string>> roadChains = new Dictionary<string, List<string>>();
        foreach (KeyValuePair<string, RoadIDData> item in RoadIDManager)
        {
            List<string> RoadRow = new List<string>();
            List<string> Row = new List<string>(item.Value.Chain.Split('|'));
            // before holds only the last pick made in a multi-option step. Single-option steps do
            // not update it. In "a|b*c|x|b*d", a pick of "b" in step two still removes "b" from
            // step four, leaving "d".
            string before = string.Empty;
            foreach (string rowItem in Row)
            {
                List<string> RoadCel = new List<string>(rowItem.Split('*'));
                //拆分字符已经得到数据，先判断是否重复
                if (RoadCel.Count >1)//数量大于1则是多道路个选择
                {
                    // Options equal to the previous pick are left out; all other options,
                    // including repeats of each other, are kept.
                    List<string> RoadOnly = new List<string>();
                    //获得无重复道路列表
                    foreach (string RCitem in RoadCel)
                    {
                        if (RCitem.Equals(before))//重复
                        {
                        }
                        else//不重复
                        {
                            RoadOnly.Add(RCitem);
                        }
                    }
                    //对无重复道路驶入随机数
                    before = RoadOnly[RandomHelper.GetRandom(0, RoadOnly.Count)];
                    RoadRow.Add(before);//无重复直接增加
                }
                else
                {
                    // A single-option step is added without touching before.
                    RoadRow.Add(RoadCel[0]);
                }
            }
            // Each road ID gets exactly one resolved list; the picks are random, so repeated calls
            // can differ.
            roadChains.Add(item.Key, RoadRow);
        }
        return roadChains;
    }

    #endregion

    #region 关卡道路
    /// <summary>
    /// 通过Resources读取Json文件
    /// </summary>
    /// <returns></returns>
    public static Dictionary<string, RoadIDData> LoadJson_RoadID(string path)
    {
        //读取json字符串并反序列化加入Dic中
        JsonData jd = LoadJsonBaseData(path);
        if (jd == null)
        {
            return null;
        }

        //初始化一个Dic装正序列化的数据
        Dictionary<string, RoadIDData> roadIds = new Dictionary<string, RoadIDData>();
        for (int i = 0; i < jd[0].Count; i++)
        {
            RoadID data = new RoadID();
            data.ID = jd[0][i]["ID"].ToString();
            JsonData jdKey = jd[0][i]["Data"];
            data.Data.Style = jdKey["Style"].ToString();
            data.Data.Task = jdKey["Task"].ToString();
            data.Data.TaskCount = jdKey["TaskCount"].ToString();
            data.Data.Mode = jdKey["Mode"].ToString();
            data.Data.Des = jdKey["Des"].ToString();
            data.Data.DList = jdKey["DList"].ToString();
            data.Data.Group = jdKey["Group"].ToString();
            // A null Chain is stored as string.Empty, so LoadJson_RoadChain can still split it
            // into a single empty step.
            if (jdKey["Chain"] == null)
            {
                data.Data.Chain = string.Empty;
            }
            else
            {
                data.Data.Chain = jdKey["Chain"].ToString();
            }
            roadIds.Add(data.ID, data.Data);
        }
        return roadIds;

    }
    /// <summary>
    /// 存档
    /// </summary>
    /// <param name="IDM"></param>
    public static void SaveJson(Dictionary<string, RoadIDData> IDM, string path)
    {
        RoadIDManager manage = new RoadIDManager();
        List<string> keys = new List<string>(IDM.Keys);
        keys.Sort();
        foreach (string item in keys)
        {
            RoadID data = new RoadID();
            data.ID = item;
            data.Data.Style = IDM[item].Style;
            data.Data.Task = IDM[item].Task;
            data.Data.TaskCount = IDM[item].TaskCount;
            data.Data.Mode = IDM[item].Mode;
            data.Data.Des = IDM[item].Des;
            data.Data.DList = IDM[item].DList;
            data.Data.Group = IDM[item].Group;
            data.Data.Chain = IDM[item].Chain;
            manage.ManagerList.Add(data);
        }
        SaveJsonBaseData(JsonMapper.ToJson(manage), path);
    }
    /// <summary>
    /// 增加数据
    /// </summary>
    /// <param name="IDM"></param>
    public static void AddJson(ref Dictionary<string, RoadIDData> IDM)
    {
        RoadID data = new RoadID();
        List<string> keys = new List<string>(IDM.Keys);
        int key = GetMaxKey(keys);
        string s = key.ToString();
        data.ID = (key + 1).ToString();
        data.Data.Style = IDM[s].Style;
        data.Data.Task = IDM[s].Task;
        data.Data.TaskCount = IDM[s].TaskCount;
        data.Data.Mode = IDM[s].Mode;
        data.Data.Des = IDM[s].Des;
        data.Data.DList = IDM[s].DList;
        data.Data.Group = IDM[s].Group;
        data.Data.Chain = IDM[s].Chain;
        IDM.Add(data.ID, data.Data);
    }
    #endregion

    #region 关卡单位
    /// <summary>
    /// 通过Resources读取Json文件
    /// </summary>
    /// <returns></returns>
    public static Dictionary<string, UnitInfoDetail> LoadJson_UnitRoad(string path)
    {
        JsonData jd = LoadJsonBaseData(path);
        if (jd == null)
        {
            return null;
        }
        Dictionary<string, UnitInfoDetail> UnitManager = new Dictionary<string, UnitInfoDetail>();
        for (int i = 0; i < jd[0].Count; i++)
        {
            UnitInfo data = new UnitInfo();
            data.ID = jd[0][i]["ID"].ToString();
            data.Detail.Des = jd[0][i]["Detail"]["Des"].ToString();
            if (jd[0][i]["Detail"]["Style"] == null)
            {
                data.Detail.Style = "0";
            }
            else
            {
                data.Detail.Style = jd[0][i]["Detail"]["Style"].ToString();
            }
            if (jd[0][i]["Detail"]["Lock"] == null)
            {
                data.Detail.Lock = "0";
            }
            else
            {
                data.Detail.Lock = jd[0][i]["Detail"]["Lock"].ToString();
            }
            // The item array under Detail.Data is required, since its Count is read without a null
            // check.
            JsonData Data = jd[0][i]["Detail"]["Data"];
            for (int j = 0; j < Data.Count; j++)
            {
                UnitInfoData d = new UnitInfoData();
                d.CID = Data[j]["CID"].ToString();
                //部分字串出现未填写情况
                if (Data[j]["BaseData"] == null)
                {
                    d.BaseData = "0";
                }
                else
                {
                    d.BaseData = Data[j]["BaseData"].ToString();
                }
                d.DMatrix = Data[j]["DMatrix"].ToString();
                data.Detail.Data.Add(d);
            }

            // DataGroup is optional and, unlike in LoadJson_PropGroup, holds an array of groups. A
            // group with no Data keeps the item list a new UnitInfoDataGroup starts with.
            JsonData DataGroup = jd[0][i]["Detail"]["DataGroup"];
            if(DataGroup!=null)
            {
                for(int k=0;k<DataGroup.Count;k++)
                {
                    UnitInfoDataGroup dg = new UnitInfoDataGroup();
                    dg.GroupName=DataGroup[k]["GroupName"].ToString();
                    dg.GroupMatrix = DataGroup[k]["GroupMatrix"].ToString();
                    JsonData data_k = DataGroup[k]["Data"];
                    if(data_k!=null)
                    {
                        for (int p=0;p<data_k.Count;p++)
                        {
                            UnitInfoData d = new UnitInfoData();
                            d.CID = data_k[p]["CID"].ToString();
                            //部分字串出现未填写情况
                            if (data_k[p]["BaseData"] == null)
                            {
                                d.BaseData = "0";
                            }
                            else
                            {
                                d.BaseData = data_k[p]["BaseData"].ToString();
                            }
                            d.DMatrix = data_k[p]["DMatrix"].ToString();
                            dg.Data.Add(d);
                        }
                    }
                    data.Detail.DataGroup.Add(dg);
                }
            }


            // Entries are keyed by the record ID, so a duplicate ID throws ArgumentException from
            // Dictionary.Add.
            UnitManager.Add(data.ID, data.Detail);
        }
        return UnitManager;
    }
    /// <summary>
    /// 存档
    /// </summary>
    /// <param name="IDM"></param>
    public static void SaveJson(Dictionary<string, UnitInfoDetail> IDM, string path)
    {
        UnitInfoManager manage = new UnitInfoManager();
        List<string> keys = new List<string>(IDM.Keys);
        keys.Sort();
        foreach (string item in keys)
        {
            UnitInfo data = new UnitInfo();
            data.ID = item;
            data.Detail.Des = IDM[item].Des;
            data.Detail.Style = IDM[item].Style;
            data.Detail.Lock = IDM[item].Lock;
            foreach (UnitInfoData infoData in IDM[item].Data)
            {
                UnitInfoData d = new UnitInfoData();
                d.CID = infoData.CID;
                d.DMatrix = infoData.DMatrix;
                d.BaseData = infoData.BaseData;
                data.Detail.Data.Add(d);
            }
            foreach(UnitInfoDataGroup infoDataGroup in IDM[item].DataGroup)
            {
                UnitInfoDataGroup dg = new UnitInfoDataGroup();
                dg.GroupName = infoDataGroup.GroupName;
                dg.GroupMatrix = infoDataGroup.GroupMatrix;
                foreach(UnitInfoData infoDataData in infoDataGroup.Data)
                {
                    UnitInfoData d = new UnitInfoData();
                    d.CID = infoDataData.CID;
                    d.DMatrix = infoDataData.DMatrix;
                    d.BaseData = infoDataData.BaseData;
                    dg.Data.Add(d);                    
                }
                data.Detail.DataGroup.Add(dg);
            }
            manage.ManagerList.Add(data);
        }
        SaveJsonBaseData(JsonMapper.ToJson(manage), path);
    }
    /// <summary>
    /// 增加数据
    /// </summary>
    /// <param name="IDM"></param>
    public static void AddJson(ref Dictionary<string, UnitInfoDetail> IDM, int Type)
    {
        UnitInfo data = new UnitInfo();
        List<string> keys = new List<string>(IDM.Keys);
        int key = GetMaxKey(keys, Type == 0 ? UnitRoadMaxID : UnitPropMaxID);


        string s = key.ToString();

        data.ID = (key + 1).ToString();

        // Data and DataGroup are assigned, not copied. The new entry and its source share the same
        // List objects, so editing the items of one changes both until one is given new lists, as
        // SaveJson_Node does.
        data.Detail.Data = IDM[s].Data;
        data.Detail.DataGroup = IDM[s].DataGroup;
        data.Detail.Des = IDM[s].Des;
        data.Detail.Style = IDM[s].Style;
        data.Detail.Lock = IDM[s].Lock;

        IDM.Add(data.ID, data.Detail);
    }

    /// <summary>
    /// 保存单个节点 update 2015-5-12 14:49:12
    /// </summary>
    /// <param name="key"></param>
    /// <param name="IDM"></param>
    public static void SaveJson_Node(string key, ref Dictionary<string, UnitInfoDetail> IDM)
    {
        GameObject ParentObj = GameObject.Find(UnitRoadParent);
        if (ParentObj == null)
        {
            return;
        }
        UnitInfoDetail infoDetail = new UnitInfoDetail();

        // Transform.FindChild looks only at direct children by name, so RoadItem and PropItem must
        // sit directly under the parent object.
        Transform RoadItem = ParentObj.transform.FindChild(PrefabRoadItem);
        if (RoadItem != null)
        {
            // The road item goes into Data first, so it comes before the prop items in the saved
            // list.
            GetSingleData(RoadItem, ref infoDetail.Data);
        }
        Transform PropItem = ParentObj.transform.FindChild(PrefabPropItem);
        if (PropItem != null)
        {
            GetData_WithGroup(PropItem, ref infoDetail.Data, ref infoDetail.DataGroup);
        }

        // When nothing was captured the entry keeps its stored items instead of being emptied.
        if (infoDetail.Data.Count > 0)
        {
            IDM[key].Data = infoDetail.Data;
            IDM[key].DataGroup = infoDetail.DataGroup;
        }
    }

    /// <summary>
    /// Works like SaveJson_Node, except that every child of both RoadItem and PropItem is read
    /// through GetData with world position and rotation. Group children are not expanded. Only Data
    /// is replaced, and the entry keeps its existing DataGroup.
    /// </summary>
    public static void SaveJson_Node_UnSafe(string key, ref Dictionary<string, UnitInfoDetail> IDM)
    {
        GameObject ParentObj = GameObject.Find(UnitRoadParent);
        if (ParentObj == null)
        {
            return;
        }
        UnitInfoDetail infoDetail = new UnitInfoDetail();

        Transform RoadItem = ParentObj.transform.FindChild(PrefabRoadItem);
        if (RoadItem != null)
        {
            GetData(RoadItem, ref infoDetail.Data);
        }
        Transform PropItem = ParentObj.transform.FindChild(PrefabPropItem);
        if (PropItem != null)
        {
            GetData(PropItem, ref infoDetail.Data);
        }

        if (infoDetail.Data.Count > 0)
        {
            IDM[key].Data = infoDetail.Data;
        }
    }
    #endregion

    #region 单位路径
    /// <summary>
    /// 通过Resources读取Json文件
    /// </summary>
    /// <returns></returns>
    public static Dictionary<string, UnitPathData> LoadJson_UnitPath()
    {
        JsonData jd = LoadJsonBaseData(Unit_MobilePath);
        if (jd == null)
        {
            return null;
        }
        Dictionary<string, UnitPathData> unitPaths = new Dictionary<string, UnitPathData>();
        for (int i = 0; i < jd[0].Count; i++)
        {
            UnitPath data = new UnitPath();
            data.ID = jd[0][i]["ID"].ToString();
            JsonData jdKey = jd[0][i]["Data"];
            data.Data.Path = jdKey["Path"].ToString();
            data.Data.Type = jdKey["Type"].ToString();
            data.Data.Use = jdKey["Use"].ToString();
            data.Data.Amo = jdKey["Amo"].ToString();
            JsonData jsonDefault = new JsonData();
            data.Data.Consumption = jsonDefault.ValueStr(jdKey["Consumption"]);
            data.Data.Des = jsonDefault.ValueStr(jdKey["Des"]);
            unitPaths.Add(data.ID, data.Data);
        }
        return unitPaths;
    }
    /// <summary>
    /// 存档
    /// </summary>
    /// <param name="IDM"></param>
    public static void SaveJson(Dictionary<string, UnitPathData> IDM)
    {
        UnitPathManager manage = new UnitPathManager();
        List<string> keys = new List<string>(IDM.Keys);
        keys.Sort();
        foreach (string item in keys)
        {
            UnitPath data = new UnitPath();
            data.ID = item;
            data.Data.Path = IDM[item].Path;
            data.Data.Type = IDM[item].Type;
            data.Data.Use = IDM[item].Use;
            data.Data.Amo = IDM[item].Amo;
            data.Data.Consumption = IDM[item].Consumption;
            data.Data.Des = IDM[item].Des;
            manage.ManagerList.Add(data);
        }
        SaveJsonBaseData(JsonMapper.ToJson(manage), Unit_Path);
    }
    /// <summary>
    /// 增加数据
    /// </summary>
    /// <param name="IDM"></param>
    public static void AddJson(ref Dictionary<string, UnitPathData> IDM, int Type = 0)
    {
        UnitPath data = new UnitPath();
        List<string> keys = new List<string>(IDM.Keys);
        int key = GetMaxKey(keys, Type == 0 ? RoadDetailMaxID : PropDetailMaxID);
        string s = key.ToString();
        data.ID = (key + 1).ToString();
        data.Data.Path = IDM[s].Path;
        data.Data.Type = IDM[s].Type;
        data.Data.Use = IDM[s].Use;
        data.Data.Amo = IDM[s].Amo;
        data.Data.Consumption = IDM[s].Consumption;
        data.Data.Des = IDM[s].Des;
        IDM.Add(data.ID, data.Data);
    }


    /// <summary>
    /// Reads the separate description table. Only Des is taken from the file; every other field of
    /// each UnitPathData keeps what a new UnitPath sets.
    /// </summary>
    public static Dictionary<string, UnitPathData> LoadJson_UnitPathDes()
    {
        JsonData jd = LoadJsonBaseData(UnitPathDes_MobilePath);
        if (jd == null)
        {
            return null;
        }
        Dictionary<string, UnitPathData> unitPaths = new Dictionary<string, UnitPathData>();
        for (int i = 0; i < jd[0].Count; i++)
        {
            UnitPath data = new UnitPath();
            data.ID = jd[0][i]["ID"].ToString();
            JsonData jdKey = jd[0][i]["Data"];
            JsonData jsonDefault = new JsonData();
            data.Data.Des = jsonDefault.ValueStr(jdKey["Des"]);
            unitPaths.Add(data.ID, data.Data);
        }
        return unitPaths;
    }
    /// <summary>
    /// Writes only each entry's Des to Unit_PathDes, ordered by string-sorted key. The other fields
    /// of each serialized record are whatever a new UnitPath holds, not the values in the
    /// dictionary.
    /// </summary>
    public static void SaveJsonDes(Dictionary<string, UnitPathData> IDM)
    {
        UnitPathManager manage = new UnitPathManager();
        List<string> keys = new List<string>(IDM.Keys);
        keys.Sort();
        foreach (string item in keys)
        {
            UnitPath data = new UnitPath();
            data.ID = item;
            data.Data.Des = IDM[item].Des;
            manage.ManagerList.Add(data);
        }
        SaveJsonBaseData(JsonMapper.ToJson(manage), Unit_PathDes);
    }
    /// <summary>
    /// Adds a description entry under the caller's NewID instead of max+1. It throws
    /// ArgumentException if NewID already exists.
    /// </summary>
    public static void AddJsonDes(ref Dictionary<string, UnitPathData> IDM, int NewID)
    {
        UnitPath data = new UnitPath();
        data.ID = NewID.ToString();
        // Des is always copied from entry "30001"; if that key is absent, the indexer throws
        // KeyNotFoundException.
        data.Data.Des = IDM["30001"].Des;
        IDM.Add(data.ID, data.Data);
    }
    #endregion

    #region 单位AI
    /// <summary>
    /// 通过Resources读取Json文件 得到Action处理数据
    /// </summary>
    /// <returns></returns>
    public static Dictionary<string, List<RobotAction>> LoadJson_RobotAction(Dictionary<string, RobotAIData> data)
    {
        Dictionary<string, List<RobotAction>> dicData = new Dictionary<string, List<RobotAction>>();
        foreach (KeyValuePair<string, RobotAIData> d in data)
        {
            string s = d.Value.Action;
            List<RobotAction> RobotActionList = new List<RobotAction>();
            // The list is registered before it is filled. The Adds below reach the same List
            // object through dicData[d.Key].
            dicData.Add(d.Key, RobotActionList);
            List<string> SplitJson = new List<string>(s.Split('|'));
            foreach (string item in SplitJson)
            {
                List<string> SplitParent = new List<string>(item.Split(':'));
                RobotAction robotAction = new RobotAction();
                robotAction.Type = SplitParent[0];
                robotAction.Parameter = SplitParent[1];
                dicData[d.Key].Add(robotAction);
            }
        }
        return dicData;
    }

    /// <summary>
    /// 通过Resources读取Json文件 得到原始数据
    /// </summary>
    /// <returns></returns>
    public static Dictionary<string, RobotAIData> LoadJson_RobotAI()
    {
        JsonData jd = LoadJsonBaseData(UnitRobot_MobilePath);
        if (jd == null)
        {
            return null;
        }
        Dictionary<string, RobotAIData> data = new Dictionary<string, RobotAIData>();
        for (int i = 0; i < jd[0].Count; i++)
        {
            RobotAI _d = new RobotAI();
            _d.ID = jd[0][i]["ID"].ToString();
            JsonData jdKey = jd[0][i]["Data"];
            _d.Data.Action = jdKey["Action"].ToString();
            data.Add(_d.ID, _d.Data);
        }
        return data;
    }
    /// <summary>
    /// 存档
    /// </summary>
    /// <param name="IDM"></param>
    public static void SaveJson(Dictionary<string, RobotAIData> IDM)
    {
        RobotAIManager manager = new RobotAIManager();
        List<string> keys = new List<string>(IDM.Keys);
        keys.Sort();
        foreach (string item in keys)
        {
            RobotAI data = new RobotAI();
            data.ID = item;
            data.Data.Action = IDM[item].Action;
            manager.ManagerList.Add(data);
        }
        SaveJsonBaseData(JsonMapper.ToJson(manager), UnitRobot_Path);
    }
    /// <summary>
    /// 增加数据
    /// </summary>
    /// <param name="IDM"></param>
    public static void AddJson(ref Dictionary<string, RobotAIData> IDM)
    {
        RobotAI data = new RobotAI();
        List<string> keys = new List<string>(IDM.Keys);
        int key = GetMaxKey(keys);
        data.ID = (key + 1).ToString();
        // key 0 means no positive key exists. The new entry "1" then starts with an empty Action
        // instead of looking up "0".
        if (key == 0)
        {
            data.Data.Action = string.Empty;
        }
        else
        {
            data.Data.Action = IDM[key.ToString()].Action;
        }
        IDM.Add(data.ID, data.Data);
    }
    #endregion

    #region 关卡任务

    /// <summary>
    /// Reads TaskID.txt. All eight task, compound and many fields are required via ToString; only
    /// Des goes through ValueStr.
    /// </summary>
    public static Dictionary<string, TaskIDData> LoadJson_TaskID()
    {
        JsonData jd = LoadJsonBaseData(TaskID_MobilePath);
        if (jd == null)
        {
            return null;
        }
        Dictionary<string, TaskIDData> data = new Dictionary<string, TaskIDData>();
        for (int i = 0; i < jd[0].Count; i++)
        {
            TaskID d = new TaskID();
            d.ID = jd[0][i]["ID"].ToString();
            JsonData jdKey = jd[0][i]["Data"];
            d.Data.TaskStyle = jdKey["TaskStyle"].ToString();
            d.Data.TaskCount = jdKey["TaskCount"].ToString();
            d.Data.UseCompound = jdKey["UseCompound"].ToString();
            d.Data.CompoundStyle = jdKey["CompoundStyle"].ToString();
            d.Data.CompoundCount = jdKey["CompoundCount"].ToString();
            d.Data.UseMany = jdKey["UseMany"].ToString();
            d.Data.ManyStyle = jdKey["ManyStyle"].ToString();
            d.Data.ManyCount = jdKey["ManyCount"].ToString();
            JsonData jsonDefault = new JsonData();
            d.Data.Des = jsonDefault.ValueStr(jdKey["Des"]);
            data.Add(d.ID, d.Data);
        }
        return data;
    }
    /// <summary>
    /// 存档
    /// </summary>
    /// <param name="IDM"></param>
    public static void SaveJson(Dictionary<string, TaskIDData> IDM)
    {
        TaskIDManager manager = new TaskIDManager();
        List<string> keys = new List<string>(IDM.Keys);
        keys.Sort();
        foreach (string item in keys)
        {
            TaskID data = new TaskID();
            data.ID = item;
            data.Data.TaskStyle = IDM[item].TaskStyle;
            data.Data.TaskCount = IDM[item].TaskCount;
            data.Data.UseCompound = IDM[item].UseCompound;
            data.Data.CompoundStyle = IDM[item].CompoundStyle;
            data.Data.CompoundCount = IDM[item].CompoundCount;
            data.Data.UseMany = IDM[item].UseMany;
            data.Data.ManyStyle = IDM[item].ManyStyle;
            data.Data.ManyCount = IDM[item].ManyCount;
            data.Data.Des = IDM[item].Des;
            manager.ManagerList.Add(data);
        }
        SaveJsonBaseData(JsonMapper.ToJson(manager), TaskID_Path);
    }
    /// <summary>
    /// 增加数据
    /// </summary>
    /// <param name="IDM"></param>
    public static void AddJson(ref Dictionary<string, TaskIDData> IDM)
    {
        TaskID data = new TaskID();
        List<string> keys = new List<string>(IDM.Keys);
        int key = GetMaxKey(keys);
        data.ID = (key + 1).ToString();
        data.Data.TaskStyle = IDM[key.ToString()].TaskStyle;
        data.Data.TaskCount = IDM[key.ToString()].TaskCount;
        data.Data.UseCompound = IDM[key.ToString()].UseCompound;
        data.Data.CompoundStyle = IDM[key.ToString()].CompoundStyle;
        data.Data.CompoundCount = IDM[key.ToString()].CompoundCount;
        data.Data.UseMany = IDM[key.ToString()].UseMany;
        data.Data.ManyStyle = IDM[key.ToString()].ManyStyle;
        data.Data.ManyCount = IDM[key.ToString()].ManyCount;
        data.Data.Des = IDM[key.ToString()].Des;
        IDM.Add(data.ID, data.Data);
    }
    #endregion

    #region 预载面板
    /// <summary>
    /// 通过Resources读取Json文件
    /// </summary>
    /// <returns></returns>
    public static Dictionary<string, LoadTipData> LoadJson_LoadTip()
    {
        JsonData jd = LoadJsonBaseData(LoadTip_MobilePath);
        if (jd == null)
        {
            return null;
        }
        Dictionary<string, LoadTipData> loadTips = new Dictionary<string, LoadTipData>();
        for (int i = 0; i < jd[0].Count; i++)
        {
            LoadTipID data = new LoadTipID();
            data.ID = jd[0][i]["ID"].ToString();
            JsonData jdKey = jd[0][i]["Data"];
            data.Data.Tip = jdKey["Tip"].ToString();
            loadTips.Add(data.ID, data.Data);
        }
        return loadTips;
    }

    /// <summary>
    /// Returns only the IDs, in the dictionary's enumeration order. It reloads the asset on every
    /// call and throws NullReferenceException when LoadJson_LoadTip returns null.
    /// </summary>
    public static List<string> LoadJson_LoadTipList()
    {
        Dictionary<string, LoadTipData> dic = LoadJson_LoadTip();
        return new List<string>(dic.Keys);
    }
    /// <summary>
    /// 存档
    /// </summary>
    /// <param name="IDM"></param>
    public static void SaveJson(Dictionary<string, LoadTipData> IDM)
    {
        LoadTipManager manage = new LoadTipManager();
        List<string> key = new List<string>(IDM.Keys);
        List<int> keyInt = GetIntList(key);
        keyInt.Sort();

        foreach (var item in keyInt)
        {
            LoadTipID data = new LoadTipID();
            data.ID = item.ToString();
            data.Data.Tip = IDM[item.ToString()].Tip;
            manage.ManagerList.Add(data);
        }
        SaveJsonBaseData(JsonMapper.ToJson(manage), LoadTip_Path);
    }

    /// <summary>
    /// Converts each string with int.Parse, keeping list order. A non-numeric or out-of-range
    /// string throws.
    /// </summary>
    private static List<int> GetIntList(List<string> str)
    {
        List<int> l = new List<int>();
        foreach (string i in str)
        {
            l.Add(int.Parse(i));
        }
        return l;
    }

    /// <summary>
    /// 增加数据
    /// </summary>
    /// <param name="IDM"></param>
    public static void AddJson(ref Dictionary<string, LoadTipData> IDM)
    {
        LoadTipID data = new LoadTipID();
        List<string> keys = new List<string>(IDM.Keys);
        int key = GetMaxKey(keys);
        data.ID = (key + 1).ToString();
        if (key == 0)
        {
            data.Data.Tip = string.Empty;
        }
        else
        {
            data.Data.Tip = IDM[key.ToString()].Tip;
        }
        IDM.Add(data.ID, data.Data);
    }
    #endregion

    #region 字符类

    public static Dictionary<string, TextClass> LoadJson_TextClass()
    {
        Dictionary<string, TextClass> dic = new Dictionary<string, TextClass>();
        return dic;
    }

    private static void DicFunc(IDictionary dic)
    {

    }

    /// <summary>
    /// 存档
    /// </summary>
    /// <param name="IDM"></param>
    public static void SaveJson(Dictionary<string, TextClass> IDM)
    {
        TextClassManager manage = new TextClassManager();
        foreach (KeyValuePair<string, TextClass> item in IDM)
        {
            TextClass data = new TextClass();
            data.name = item.Key;
            data.ListData = item.Value.ListData;
            manage.ManagetList.Add(data);
        }
        SaveJsonBaseData(JsonMapper.ToJson(manage), TextClass_Path);
    }
    #endregion

    #region 重生点

    /// <summary>
    /// 通过Resources读取Json文件
    /// </summary>
    /// <returns></returns>
    public static Dictionary<string, RebornIDData> LoadJson_RebornID()
    {
        JsonData jd = LoadJsonBaseData(RebornID_MobilePath);
        if (jd == null)
        {
            return null;
        }
        Dictionary<string, RebornIDData> RebornIDDic = new Dictionary<string, RebornIDData>();
        for (int i = 0; i < jd[0].Count; i++)
        {
            RebornID data = new RebornID();
            data.ID = jd[0][i]["ID"].ToString();
            JsonData jdKey = jd[0][i]["Data"];
            JsonData jsonDefault = new JsonData();
            data.Data.Des = jsonDefault.ValueStr(jdKey["Des"]);
            data.Data.Grammar = jsonDefault.ValueStr(jdKey["Grammar"]);
            RebornIDDic.Add(data.ID, data.Data);
        }
        return RebornIDDic;
    }
    /// <summary>
    /// 存档
    /// </summary>
    /// <param name="IDM"></param>
    public static void SaveJson(Dictionary<string, RebornIDData> IDM)
    {
        RebornIDManager manage = new RebornIDManager();
        List<string> keys = new List<string>(IDM.Keys);
        keys.Sort();
        foreach (string item in keys)
        {
            RebornID data = new RebornID();
            data.ID = item;
            data.Data.Grammar = IDM[item].Grammar;
            data.Data.Des = IDM[item].Des;
            manage.ManagerList.Add(data);
        }
        SaveJsonBaseData(JsonMapper.ToJson(manage), RebornID_Path);
    }
    /// <summary>
    /// 增加数据
    /// </summary>
    /// <param name="IDM"></param>
    public static void AddJson(ref Dictionary<string, RebornIDData> IDM)
    {
        RebornID data = new RebornID();
        List<string> keys = new List<string>(IDM.Keys);
        int key = GetMaxKey(keys);
        data.ID = (key + 1).ToString();
        data.Data.Grammar = IDM[key.ToString()].Grammar;
        data.Data.Des = IDM[key.ToString()].Des;
        IDM.Add(data.ID, data.Data);
    }

    #endregion

    #region 路径点

    /// <summary>
    /// Reads WayPointID.txt. Des and Grammar go through ValueStr, and MarkPath and MarkDegree go
    /// through ValueStr_Zero.
    /// </summary>
    public static Dictionary<string, WayPointIDData> LoadJson_WayPointID()
    {
        JsonData jd = LoadJsonBaseData(WayPointID_MobilePath);
        if (jd == null)
        {
            return null;
        }
        Dictionary<string, WayPointIDData> WayPointIDDic = new Dictionary<string, WayPointIDData>();
        for (int i = 0; i < jd[0].Count; i++)
        {
            WayPointID data = new WayPointID();
            data.ID = jd[0][i]["ID"].ToString();
            JsonData jdKey = jd[0][i]["Data"];
            JsonData jsonDefault = new JsonData();
            data.Data.Des = jsonDefault.ValueStr(jdKey["Des"]);
            data.Data.Grammar = jsonDefault.ValueStr(jdKey["Grammar"]);
            data.Data.MarkPath = jsonDefault.ValueStr_Zero(jdKey["MarkPath"]);
            data.Data.MarkDegree = jsonDefault.ValueStr_Zero(jdKey["MarkDegree"]);
            WayPointIDDic.Add(data.ID, data.Data);
        }
        return WayPointIDDic;
    }
    /// <summary>
    /// 存档
    /// </summary>
    /// <param name="IDM"></param>
    public static void SaveJson(Dictionary<string, WayPointIDData> IDM)
    {
        WayPointIDManager manage = new WayPointIDManager();
        List<string> keys = new List<string>(IDM.Keys);
        keys.Sort();
        foreach (string item in keys)
        {
            WayPointID data = new WayPointID();
            data.ID = item;
            data.Data.Grammar = IDM[item].Grammar;
            data.Data.Des = IDM[item].Des;
            data.Data.MarkPath = IDM[item].MarkPath;
            data.Data.MarkDegree = IDM[item].MarkDegree;
            manage.ManagerList.Add(data);
        }
        SaveJsonBaseData(JsonMapper.ToJson(manage), WayPointID_Path);
    }

    /// <summary>
    /// Adds a blank way point under the caller's CurID rather than at max+1. Dictionary.Add throws
    /// ArgumentException if CurID is already used.
    /// </summary>
    public static void AddJson_NewID(ref Dictionary<string, WayPointIDData> IDM, int CurID)
    {
        WayPointID data = new WayPointID();
        data.ID = CurID.ToString();
        data.Data.Des = string.Empty;
        data.Data.Grammar = "0*0*0";
        data.Data.MarkPath = 0.ToString();
        data.Data.MarkDegree = 0.ToString();
        IDM.Add(data.ID, data.Data);
    }
    #endregion

    #region 路径节点组

    /// <summary>
    /// Each ID maps to a group with a GroupDes and a list of way points; each point has Des,
    /// Grammar, GrammarAction, MarkPath and MarkDegree. A record with no Data, or whose Data has no
    /// inner Data array, still yields a group with an empty point list. GroupDes is set only when
    /// Data is present.
    /// </summary>
    public static Dictionary<string, WayPointIDGroupData> LoadJson_WayPointIDGroup()
    {
        JsonData jd = LoadJsonBaseData(WayPointGroupID_MobilePath);
        if (jd == null)
        {
            return null;
        }
        Dictionary<string, WayPointIDGroupData> WayPointIDGroupDic = new Dictionary<string, WayPointIDGroupData>();
        for (int i = 0; i < jd[0].Count; i++)
        {
            WayPointIDGroup data = new WayPointIDGroup();
            data.ID = jd[0][i]["ID"].ToString();
            JsonData jdKey = jd[0][i]["Data"];
            JsonData jsonDefault = new JsonData();

            WayPointIDGroupData j = new WayPointIDGroupData();
            // Created before the null checks, so every loaded group has a list that SaveJson can
            // enumerate and AddJson_ChildID can append to.
            j.Data = new List<WayPointIDData>();
            if (jdKey != null)
            {
                j.GroupDes = jsonDefault.ValueStr(jdKey["GroupDes"]);

                JsonData jdKeyData = jdKey["Data"];
                if (jdKeyData != null)
                {
                    for (int k = 0; k < jdKeyData.Count; k++)
                    {
                        WayPointIDData g = new WayPointIDData();
                        g.Des = jsonDefault.ValueStr(jdKeyData[k]["Des"]);
                        g.Grammar = jsonDefault.ValueStr(jdKeyData[k]["Grammar"]);
                        g.GrammarAction = jsonDefault.ValueStr_Zero(jdKeyData[k]["GrammarAction"]);
                        g.MarkPath = jsonDefault.ValueStr_Zero(jdKeyData[k]["MarkPath"]);
                        g.MarkDegree = jsonDefault.ValueStr_Zero(jdKeyData[k]["MarkDegree"]);
                        j.Data.Add(g);
                    }

                }
            }
            data.Data = j;
            WayPointIDGroupDic.Add(data.ID, data.Data);
        }
        return WayPointIDGroupDic;
    }
    /// <summary>
    /// 存档
    /// </summary>
    /// <param name="IDM"></param>
    public static void SaveJson(Dictionary<string, WayPointIDGroupData> IDM)
    {
        WayPointIDGroupManager manage = new WayPointIDGroupManager();
        List<string> keys = new List<string>(IDM.Keys);
        keys.Sort();
        foreach (string item in keys)
        {
            WayPointIDGroup data = new WayPointIDGroup();
            data.ID = item;

            for (int i = 0; i < IDM[item].Data.Count; i++)
            {
                WayPointIDData g = new WayPointIDData();
                g.Des = IDM[item].Data[i].Des;
                g.Grammar = IDM[item].Data[i].Grammar;
                g.GrammarAction = IDM[item].Data[i].GrammarAction;
                g.MarkPath = IDM[item].Data[i].MarkPath;
                g.MarkDegree = IDM[item].Data[i].MarkDegree;
                data.Data.Data.Add(g);
            }
            data.Data.GroupDes = IDM[item].GroupDes;

            manage.ManagerList.Add(data);
        }
        SaveJsonBaseData(JsonMapper.ToJson(manage), WayPointGroupID_Path);
    }

    /// <summary>
    /// Appends one blank way point to the existing group CurID and stores the group back under the
    /// same key.
    /// </summary>
    public static void AddJson_ChildID(ref Dictionary<string, WayPointIDGroupData> IDM, int CurID)
    {
        // CurID must already exist, or this lookup throws KeyNotFoundException before anything
        // changes.
        WayPointIDGroupData existingGroup = IDM[CurID.ToString()];
        WayPointIDGroup data = new WayPointIDGroup();
        data.ID = CurID.ToString();
        data.Data.GroupDes = string.Empty;
        // This assignment replaces the Data set on the line above, so the stored GroupDes is kept.
        // The new point then goes into the existing group's own point list.
        data.Data = existingGroup;

        WayPointIDData g = new WayPointIDData();
        g.Des = string.Empty;
        g.Grammar = "0*0*0";
        g.GrammarAction = 0.ToString();
        g.MarkPath = 0.ToString();
        g.MarkDegree = 0.ToString();
        data.Data.Data.Add(g);
        IDM[data.ID] = data.Data;
    }

    /// <summary>
    /// Creates group CurID with one blank point and leaves GroupDes as a new WayPointIDGroup sets
    /// it. Dictionary.Add throws ArgumentException if CurID already exists.
    /// </summary>
    public static void AddJson_NewID(ref Dictionary<string, WayPointIDGroupData> IDM, int CurID)
    {
        WayPointIDGroup data = new WayPointIDGroup();
        data.ID = CurID.ToString();
        WayPointIDData g = new WayPointIDData();
        g.Des = string.Empty;
        g.Grammar = "0*0*0";
        g.GrammarAction = 0.ToString();
        g.MarkPath = 0.ToString();
        g.MarkDegree = 0.ToString();
        data.Data.Data.Add(g);
        IDM.Add(data.ID, data.Data);
    }



    #endregion


    #region 光的预设体Editor

    /// <summary>
    /// Reads the lighting editor table. Every field goes through ValueStr, and one JsonData
    /// instance serves as the receiver for all those calls.
    /// </summary>
    public static Dictionary<string, LightMapEditorData> LoadJson_LightMap()
    {
        JsonData jd = LoadJsonBaseData(LightMap_EditorMobilePath);
        if (jd == null)
        {
            return null;
        }
        Dictionary<string, LightMapEditorData> LightMapManager = new Dictionary<string, LightMapEditorData>();
        JsonData jsonDefault = new JsonData();
        for (int i = 0; i < jd[0].Count; i++)
        {
            LightMapEditor data = new LightMapEditor();
            data.ID = jd[0][i]["ID"].ToString();
            JsonData jdKey = jd[0][i]["Data"];
            data.Data.LightScenePath = jsonDefault.ValueStr(jdKey["LightScenePath"]);
            data.Data.LightSceneName = jsonDefault.ValueStr(jdKey["LightSceneName"]);
            data.Data.LightPrefabPath = jsonDefault.ValueStr(jdKey["LightPrefabPath"]);
            data.Data.LightPrefabName = jsonDefault.ValueStr(jdKey["LightPrefabName"]);
            data.Data.RoadPrefabPath = jsonDefault.ValueStr(jdKey["RoadPrefabPath"]);

            data.Data.Lock = jsonDefault.ValueStr(jdKey["Lock"]);
            data.Data.Des = jsonDefault.ValueStr(jdKey["Des"]);
            data.Data.Enum = jsonDefault.ValueStr(jdKey["Enum"]);
            LightMapManager.Add(data.ID, data.Data);
        }
        return LightMapManager;
    }

    //增加光Editor
    public static void AddJson(ref Dictionary<string, LightMapEditorData> IDM)
    {
        LightMapEditor data = new LightMapEditor();
        List<string> keys = new List<string>(IDM.Keys);
        int key = GetMaxKey(keys);
        data.ID = (key + 1).ToString();
        data.Data.LightScenePath = IDM[key.ToString()].LightScenePath;
        data.Data.LightSceneName = IDM[key.ToString()].LightSceneName;
        data.Data.LightPrefabPath = IDM[key.ToString()].LightPrefabPath;
        data.Data.LightPrefabName = IDM[key.ToString()].LightPrefabName;
        data.Data.RoadPrefabPath = IDM[key.ToString()].RoadPrefabPath;
        data.Data.Lock = IDM[key.ToString()].Lock;
        data.Data.Des = IDM[key.ToString()].Des;
        data.Data.Enum = IDM[key.ToString()].Enum;
        IDM.Add(data.ID, data.Data);
    }
    ///保存光Editor
    public static void SaveJson(Dictionary<string, LightMapEditorData> IDM)
    {
        LightMapEditorManager manage = new LightMapEditorManager();
        foreach (KeyValuePair<string, LightMapEditorData> item in IDM)
        {
            LightMapEditor data = new LightMapEditor();
            data.ID = item.Key;
            data.Data.LightScenePath = item.Value.LightScenePath;
            data.Data.LightSceneName = item.Value.LightSceneName;
            data.Data.LightPrefabPath = item.Value.LightPrefabPath;
            data.Data.LightPrefabName = item.Value.LightPrefabName;
            data.Data.RoadPrefabPath = item.Value.RoadPrefabPath;
            data.Data.Lock = item.Value.Lock;
            data.Data.Des = item.Value.Des;
            data.Data.Enum = item.Value.Enum;
            manage.ManagerList.Add(data);
        }
        SaveJsonBaseData(JsonMapper.ToJson(manage), LightMap_EditorPath);
    }

    #endregion

    #region 材质Editor

    /// <summary>
    /// Reads the material editor table. Every field goes through ValueStr, with one shared receiver
    /// as in LoadJson_LightMap.
    /// </summary>
    public static Dictionary<string, MaterialEditorData> LoadJson_Material()
    {
        JsonData jd = LoadJsonBaseData(Material_EditorMobilePath);
        if (jd == null)
        {
            return null;
        }
        Dictionary<string, MaterialEditorData> MaterialManager = new Dictionary<string, MaterialEditorData>();
        JsonData jsonDefault = new JsonData();
        for (int i = 0; i < jd[0].Count; i++)
        {
            MaterialEditor data = new MaterialEditor();
            data.ID = jd[0][i]["ID"].ToString();
            JsonData jdKey = jd[0][i]["Data"];
            data.Data.MaterialPath = jsonDefault.ValueStr(jdKey["MaterialPath"]);
            data.Data.MaterialOrgShader = jsonDefault.ValueStr(jdKey["MaterialOrgShader"]);
            data.Data.MaterialNewShader = jsonDefault.ValueStr(jdKey["MaterialNewShader"]);
            data.Data.Des = jsonDefault.ValueStr(jdKey["Des"]);
            data.Data.Lock = jsonDefault.ValueStr(jdKey["Lock"]);
            MaterialManager.Add(data.ID, data.Data);
        }
        return MaterialManager;
    }

    //增加材质
    public static void AddJson(ref Dictionary<string, MaterialEditorData> IDM)
    {
        MaterialEditor data = new MaterialEditor();
        List<string> keys = new List<string>(IDM.Keys);
        int key = GetMaxKey(keys);
        data.ID = (key + 1).ToString();
        data.Data.MaterialPath = IDM[key.ToString()].MaterialPath;
        data.Data.MaterialOrgShader = IDM[key.ToString()].MaterialOrgShader;
        data.Data.MaterialNewShader = IDM[key.ToString()].MaterialNewShader;
        data.Data.Lock = IDM[key.ToString()].Lock;
        data.Data.Des = IDM[key.ToString()].Des;
        IDM.Add(data.ID, data.Data);
    }
    //保存材质
    public static void SaveJson(Dictionary<string, MaterialEditorData> IDM)
    {
        MaterialEditorManager manage = new MaterialEditorManager();
        foreach (KeyValuePair<string, MaterialEditorData> item in IDM)
        {
            MaterialEditor data = new MaterialEditor();
            data.ID = item.Key;
            data.Data.MaterialPath = item.Value.MaterialPath;
            data.Data.MaterialOrgShader = item.Value.MaterialOrgShader;
            data.Data.MaterialNewShader = item.Value.MaterialNewShader;
            data.Data.Lock = item.Value.Lock;
            data.Data.Des = item.Value.Des;
            manage.ManagerList.Add(data);
        }
        SaveJsonBaseData(JsonMapper.ToJson(manage), Material_EditorPath);
    }
    #endregion

    #region 工具组
    /// <summary>
    /// Reads prop groups. Des, Lock and Style are required via ToString. Items inside the group
    /// default BaseData to "0" when it is null.
    /// </summary>
    public static Dictionary<string, PropGroupEditorData> LoadJson_PropGroup()
    {
        //读取json字符串并反序列化加入Dic中
        JsonData jd = LoadJsonBaseData(PropGroup_MobilePath);
        if (jd == null)
        {
            return null;
        }

        //初始化一个Dic装正序列化的数据
        Dictionary<string, PropGroupEditorData> PropGroup = new Dictionary<string, PropGroupEditorData>();
        for (int i = 0; i < jd[0].Count; i++)
        {
            PropGroupEditor data = new PropGroupEditor();
            data.ID = jd[0][i]["ID"].ToString();

            data.Detail.Des = jd[0][i]["Detail"]["Des"].ToString();
            data.Detail.Lock = jd[0][i]["Detail"]["Lock"].ToString();
            data.Detail.Style = jd[0][i]["Detail"]["Style"].ToString();
            // Here DataGroup is a single object, not the array LoadJson_UnitRoad reads. Without
            // it, the entry keeps whatever a new PropGroupEditor sets.
            JsonData DataGroup = jd[0][i]["Detail"]["DataGroup"];
            if (DataGroup != null)
            {
                UnitInfoDataGroup dg = new UnitInfoDataGroup();
                dg.GroupName = DataGroup["GroupName"].ToString();
                dg.GroupMatrix = DataGroup["GroupMatrix"].ToString();
                JsonData dataData = DataGroup["Data"];
                if (dataData != null)
                {
                    for (int k = 0; k < dataData.Count; k++)
                    {
                        UnitInfoData d = new UnitInfoData();
                        d.CID = dataData[k]["CID"].ToString();
                        //部分字串出现未填写情况
                        if (dataData[k]["BaseData"] == null)
                        {
                            d.BaseData = "0";
                        }
                        else
                        {
                            d.BaseData = dataData[k]["BaseData"].ToString();
                        }
                        d.DMatrix = dataData[k]["DMatrix"].ToString();
                        dg.Data.Add(d);
                    }
                }
                data.Detail.DataGroup = dg;
            }
            PropGroup.Add(data.ID, data.Detail);
        }
        return PropGroup;
    }
    /// <summary>
    /// 存档
    /// </summary>
    /// <param name="IDM"></param>
    public static void SaveJson(Dictionary<string, PropGroupEditorData> IDM)
    {
        PropGroupEditorManager manage = new PropGroupEditorManager();
        List<string> keys = new List<string>(IDM.Keys);
        keys.Sort();
        foreach (string item in keys)
        {
            PropGroupEditor data = new PropGroupEditor();
            data.ID = item;
            data.Detail.Des = IDM[item].Des;
            data.Detail.Style = IDM[item].Style;
            data.Detail.Lock = IDM[item].Lock;
            UnitInfoDataGroup infoDataGroup = new UnitInfoDataGroup();
            infoDataGroup.GroupName = IDM[item].DataGroup.GroupName;
            infoDataGroup.GroupMatrix = IDM[item].DataGroup.GroupMatrix;
            foreach (UnitInfoData infoDataData in IDM[item].DataGroup.Data)
            {
                UnitInfoData d = new UnitInfoData();
                d.CID = infoDataData.CID;
                d.DMatrix = infoDataData.DMatrix;
                d.BaseData = infoDataData.BaseData;
                infoDataGroup.Data.Add(d);
            }
            data.Detail.DataGroup = infoDataGroup;
            manage.ManagerList.Add(data);
        }
        SaveJsonBaseData(JsonMapper.ToJson(manage), PropGroup_Path);
    }
    /// <summary>
    /// 增加数据
    /// </summary>
    /// <param name="IDM"></param>
    public static void AddJson(ref Dictionary<string, PropGroupEditorData> IDM)
    {
        PropGroupEditor data = new PropGroupEditor();
        List<string> keys = new List<string>(IDM.Keys);
        int key = GetMaxKey(keys);
        string s = key.ToString();
        data.ID = (key + 1).ToString();
        data.Detail.Des = IDM[s].Des;
        data.Detail.Style = IDM[s].Style;
        data.Detail.Lock = IDM[s].Lock;
        data.Detail.DataGroup = IDM[s].DataGroup;
        IDM.Add(data.ID, data.Detail);
    }

    /// <summary>
    /// 保存单个节点 update 2015-5-12 14:49:12
    /// </summary>
    /// <param name="key"></param>
    /// <param name="IDM"></param>
    public static void SaveJson_Node(string key, ref Dictionary<string, PropGroupEditorData> IDM)
    {
    }
    #endregion

    /// <summary>
    /// 通过Resources读取Json字符串文件
    /// </summary>
    /// <returns></returns>
    public static JsonData LoadJsonBaseData(string path)
    {
        //读取json字符串并反序列化加入Dic中
        UnityEngine.Object obj = Resources.Load(path);
        if (obj == null)
        {
            return null;
        }

        // An asset that exists but is not a TextAsset is the only case that logs before returning
        // null.
        TextAsset jsonText = obj as TextAsset;
        if (jsonText == null)
        {
            Debug.LogError("Error:LoadJson");
            return null;
        }

        JsonData jd;
        if (string.IsNullOrEmpty(jsonText.text))
        {
            return null;
        }
        jd = JsonMapper.ToObject(jsonText.text);
        if (jd == null)
        {
            return null;
        }
        // A root with no members, such as {} or [], counts as no data. Callers that index jd[0]
        // can therefore rely on at least one member.
        if (jd.Count <= 0)
        {
            return null;
        }
        return jd;
    }

    /// <summary>
    /// 通过文件流读取Json 用于编辑模式下更新数据
    /// </summary>
    /// <returns></returns>
    public static JsonData LoadJsonFileStream(string path)
    {
        FileStream fs = new FileStream(Application.dataPath + path, FileMode.OpenOrCreate, FileAccess.ReadWrite);
        StreamReader sr = new StreamReader(fs);
        string s = sr.ReadToEnd();
        if (string.IsNullOrEmpty(s))
        {
            sr.Close();
            fs.Close();
            return null;
        }
        sr.Close();
        fs.Close();
        JsonData jd = JsonMapper.ToObject(s);
        if (jd == null)
        {
            return null;
        }
        if (jd.Count <= 0)
        {
            return null;
        }
        return jd;
    }
    /// <summary>
    /// 通过文件流存储Json
    /// </summary>
    /// <param name="strJson"></param>
    /// <param name="path">为资源加载路径，去除/resources</param>
    public static void SaveJsonBaseData(string strJson, string path)
    {
        FileStream fs = new FileStream(Application.dataPath + path, FileMode.Create, FileAccess.Write);
        StreamWriter sw = new StreamWriter(fs);
        sw.Write(strJson);
        // Flush pushes the buffered text into the FileStream before both are closed, so the file
        // holds the full JSON.
        sw.Flush();
        sw.Close();
        fs.Close();
    }
    /// <summary>
    /// Returns the largest key as an int, compared numerically, so "10" beats "9". It starts from
    /// 0, so an empty list, or a list of only zero or negative keys, gives 0. A non-numeric key
    /// throws FormatException from int.Parse.
    /// </summary>
    public static int GetMaxKey(List<string> keys)
    {
        int v = 0;
        foreach (string item in keys)
        {
            int key = int.Parse(item);
            if (key > v)
            {
                v = key;
            }
        }
        return v;
    }

    /// <summary>
    /// Same as the string overload for keys that are already ints. The result is never below 0.
    /// </summary>
    public static int GetMaxKey(List<int> keys)
    {
        int v = 0;
        foreach (int item in keys)
        {
            int key = item;
            if (key > v)
            {
                v = key;
            }
        }
        return v;
    }

    /// <summary>
    /// Skips keys greater than max before parsing them, then returns the largest remaining value,
    /// or 0. The test is string CompareTo, so it follows numeric order only for keys with as many
    /// digits as max. With max "19999", "20001" is skipped and "10002" is kept.
    /// </summary>
    public static int GetMaxKey(List<string> keys, string max)
    {
        int v = 0;
        foreach (string item in keys)
        {
            if (item.CompareTo(max) > 0)
            {
                continue;
            }
            int key = int.Parse(item);
            if (key > v)
            {
                v = key;
            }
        }
        return v;
    }

    /// <summary>
    /// Numeric version of the bounded search. For keys 5, 12 and 30 with max 20, it skips 30 and
    /// returns 12; with no qualifying key it returns 0.
    /// </summary>
    public static int GetMaxKey(List<int> keys, int max)
    {
        int v = 0;
        foreach (int item in keys)
        {
            if (item.CompareTo(max) > 0)
            {
                continue;
            }
            int key = item;
            if (key > v)
            {
                v = key;
            }
        }
        return v;
    }

    #region 子节点
    /// <summary>
    /// Formats with InvariantCulture so decimals always use '.', keeping the '*' and '^' separators
    /// unambiguous whatever the machine's locale. Callers choose world or local position and
    /// rotation; every caller here passes localScale.
    /// </summary>
    public static string GetCompress(Vector3 pos, Vector3 rot, Vector3 scale)
    {
        // The format is "px*py*pz^rx*ry*rz^sx*sy*sz". For example, position (1,2,3), rotation zero
        // and scale one give "1*2*3^0*0*0^1*1*1".
        return pos.x.ToString(CultureInfo.InvariantCulture) + "*" + pos.y.ToString(CultureInfo.InvariantCulture) + "*" + pos.z.ToString(CultureInfo.InvariantCulture) + "^"
            + rot.x.ToString(CultureInfo.InvariantCulture) + "*" + rot.y.ToString(CultureInfo.InvariantCulture) + "*" + rot.z.ToString(CultureInfo.InvariantCulture) + "^"
            + scale.x.ToString(CultureInfo.InvariantCulture) + "*" + scale.y.ToString(CultureInfo.InvariantCulture) + "*" + scale.z.ToString(CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// 获得道路数据 仅支持道路项目节点 update 2015-5-12 13:17:28
    /// </summary>
    /// <param name="Item"></param>
    /// <param name="list"></param>
    public static void GetSingleData(Transform Item, ref List<UnitInfoData> list)
    {
        UnitInfoData utid = new UnitInfoData();
        int count = Item.childCount;
        if (count > 0)
        {
            int CID;
            Transform tf = Item.GetChild(0);
            // Both splits are tried. "1203_Road" parses on '_'. For "1203 (1)", the '_' split
            // leaves the whole name, which fails, and the ' ' split then yields "1203".
            if (int.TryParse(tf.name.Split('_')[0], out CID) || int.TryParse(tf.name.Split(' ')[0], out CID))
            {
                utid.CID = CID.ToString();
                // The child must carry a BaseBase component; otherwise GetComponent gives null and
                // reading BaseData throws.
                utid.BaseData = tf.GetComponent<BaseBase>().BaseData.ToString();
                utid.DMatrix = GetCompress(tf.position, tf.eulerAngles, tf.localScale);
                list.Add(utid);
            }
        }
    }
    /// <summary>
    /// Records every direct child whose name starts with an integer, by the same rule as
    /// GetSingleData, using world position and rotation. Children with other names, Group objects
    /// included, are skipped. Items are appended, so anything already in list stays.
    /// </summary>
    public static void GetData(Transform Item, ref List<UnitInfoData> list)
    {
        for (int i = 0; i < Item.childCount; i++)
        {
            UnitInfoData utid = new UnitInfoData();

            int CID;
            Transform Child = Item.GetChild(i);
            if (int.TryParse(Child.name.Split('_')[0], out CID) || int.TryParse(Child.name.Split(' ')[0], out CID))
            {
                utid.CID = CID.ToString();
                utid.BaseData = Child.GetComponent<BaseBase>().BaseData.ToString();

                utid.DMatrix = GetCompress(Child.position, Child.eulerAngles, Child.localScale);

                list.Add(utid);
            }
        }
    }

    /// <summary>
    /// Walks Item's direct children. A child with a numeric name becomes an item in list. A child
    /// named "Group_..." or "Group ..." becomes a UnitInfoDataGroup holding its own numeric-named
    /// children. Every transform here is local, so items are relative to Item and group members to
    /// their group. Only one level of grouping is read, and nested groups or other names are
    /// skipped.
    /// </summary>
    public static void GetData_WithGroup(Transform Item, ref List<UnitInfoData> list, ref List<UnitInfoDataGroup> listGroup)
    {
        for (int i = 0; i < Item.childCount; i++)
        {
            UnitInfoData utid = new UnitInfoData();

            int CID;
            Transform Child = Item.GetChild(i);
            //可读数据
            if (int.TryParse(Child.name.Split('_')[0], out CID) || int.TryParse(Child.name.Split(' ')[0], out CID))
            {
                utid.CID = CID.ToString();
                utid.BaseData = Child.GetComponent<BaseBase>().BaseData.ToString();

                //局部矩阵
                utid.DMatrix = GetCompress(Child.localPosition, Child.localEulerAngles, Child.localScale);

                list.Add(utid);
            }
            else if (Child.name.Split('_')[0].Equals(UnitRoadGroupName) || Child.name.Split(' ')[0].Equals(UnitRoadGroupName))//含有关键字为组
            {
                Transform Groupobj = Child;
                UnitInfoDataGroup g = new UnitInfoDataGroup();
                // The full child name is kept as GroupName, so "Group_2" is stored as it stands,
                // not just its prefix.
                g.GroupName = Child.name;
                g.GroupMatrix = GetCompress(Groupobj.localPosition, Groupobj.localEulerAngles, Child.localScale);
                List<UnitInfoData> dlist = new List<UnitInfoData>();
                //循环查找对应数据
                for (int j = 0; j < Groupobj.childCount; j++)
                {
                    UnitInfoData u = new UnitInfoData();
                    int CIDSub;
                    Transform ChildSub = Groupobj.GetChild(j);
                    if (int.TryParse(ChildSub.name.Split('_')[0], out CIDSub) || int.TryParse(ChildSub.name.Split(' ')[0], out CIDSub))
                    {
                        u.CID = CIDSub.ToString();
                        u.BaseData = ChildSub.GetComponent<BaseBase>().BaseData.ToString();

                        //局部矩阵
                        u.DMatrix = GetCompress(ChildSub.localPosition, ChildSub.localEulerAngles, ChildSub.localScale);
                        dlist.Add(u);
                    }
                }
                g.Data = dlist;
                listGroup.Add(g);
            }
        }
    }
    /// <summary>
    /// 获得道路数据 仅支持道路项目节点 [含有注释tag] update 2015-5-12 13:17:28
    /// </summary>
    /// <param name="Item"></param>
    /// <param name="list"></param>
    public static void GetData_WithGroup(string key, Transform Item, ref UnitInfoDataGroup listGroup)
    {
        UnitInfoDataGroup UIG = new UnitInfoDataGroup();
        UIG.GroupName = UnitRoadGroupName + "_" + key;
        UIG.GroupMatrix = GetCompress(Item.localPosition, Item.localEulerAngles, Item.localScale);

        List<UnitInfoData> dlist = new List<UnitInfoData>();
        for (int j = 0; j < Item.childCount; j++)
        {
            UnitInfoData u = new UnitInfoData();
            int CIDSub;
            Transform ChildSub = Item.GetChild(j);
            if (int.TryParse(ChildSub.name.Split('_')[0], out CIDSub) || int.TryParse(ChildSub.name.Split(' ')[0], out CIDSub))
            {
                u.CID = CIDSub.ToString();
                u.BaseData = ChildSub.GetComponent<BaseBase>().BaseData.ToString();

                //局部矩阵
                u.DMatrix = GetCompress(ChildSub.localPosition, ChildSub.localEulerAngles, ChildSub.localScale);
                dlist.Add(u);
            }
        }
        UIG.Data = dlist;
        listGroup = UIG;
    }
    #endregion

    #region 语法
    /// <summary>
    /// 解析语法
    /// </summary>
    /// <param name="grammar">key=item；value=grammar</param>
    /// <returns></returns>
    public static List<string> GetGrammar(string grammar)
    {
        //结果
        List<string> grammarResult = new List<string>();
        //先解析出|区域，再解析出*区域
        int first = grammar.IndexOf('|');
        List<string> GeneralData = new List<string>(grammar.Split('|'));
        //*区域里的重复处理
        string before = string.Empty;
        string after = string.Empty;
        // Steers the branch where both before and after are set: 1 replaces before next, and 2
        // replaces after next. The first pick of a run sets it to 1 and the second pick leaves it
        // alone, so the third pick of a run replaces before.
        int first2after = 0;
        // "1|2*3|4*5|6" gives "1", then 2 or 3 at random as before, then RandomHelper's choice
        // from 4 or 5 given before as after, then "6", which also resets the run.
        if (grammar.Contains('*'.ToString()))//如果是多选语法 即有*存在
        {
            foreach (string genDateItem in GeneralData)//遍历|组
            {
                if (genDateItem.Contains('*'.ToString()))//如果是多选语法 即有*存在
                {
                    List<string> RowData = new List<string>(genDateItem.Split('*'));//每个*组
                    if (before.Equals(string.Empty) && after.Equals(string.Empty))//如果都为空  则随机生成 说明是首数据
                    {
                        // UnityEngine.Random.Range(int, int) excludes its upper bound, so any
                        // index from 0 to Count-1 can be drawn.
                        before = RowData[UnityEngine.Random.Range(0, RowData.Count)];
                        grammarResult.Add(before);
                        first2after = 1;
                    }
                    else if ((before.Equals(string.Empty) && !after.Equals(string.Empty)) || (!before.Equals(string.Empty) && after.Equals(string.Empty)))//有首数据 向给原数据添加一个数
                    {
                        if (!before.Equals(string.Empty))
                        {
                            after = RandomHelper.GetRandom(RowData, before);
                            grammarResult.Add(after);
                        }
                        else if (!after.Equals(string.Empty))
                        {
                            before = RandomHelper.GetRandom(RowData, after);
                            grammarResult.Add(before);
                        }
                    }
                    else//替换
                    {
                        if (first2after == 1)
                        {
                            first2after = 2;
                            before = RandomHelper.GetRandom(RowData, before, after);
                            grammarResult.Add(before);
                        }
                        else if (first2after == 2)
                        {
                            first2after = 1;
                            after = RandomHelper.GetRandom(RowData, before, after);
                            grammarResult.Add(after);
                        }
                    }
                }
                else//清除
                {
                    // A segment without '*' ends the run, so the next '*' segment starts fresh
                    // with an unconstrained random pick.
                    before = string.Empty;
                    after = string.Empty;
                    grammarResult.Add(genDateItem);
                }
            }
            return grammarResult;
        }
        else//如果是单道路 不产生重复
        {
            // With no '*' anywhere, the split segments are returned unchanged and nothing random
            // happens.
            return GeneralData;
        }
    }

    /// <summary>
    /// 解析语法分配随机数
    /// </summary>
    /// <param name="grammar">key=item；value=grammar</param>
    /// <returns></returns>
    public static string GetGrammarForRandom(string grammar)
    {
        //结果
        List<string> grammarResult = new List<string>();
        //先解析出|区域，再解析出*区域
        List<string> GeneralData = new List<string>(grammar.Split('|'));
        //*区域里的重复处理
        String before = string.Empty;
        String after = string.Empty;
        int first2after = 0;
        foreach (string genDateItem in GeneralData)
        {
            if (genDateItem.Contains('*'.ToString()))//如果是多选语法 即有*存在
            {
                List<string> RowData = new List<string>(genDateItem.Split('*'));//每个*组
                if (before.Equals(string.Empty) && after.Equals(string.Empty))//如果都为空  则随机生成 说明是首数据
                {
                    before = RowData[UnityEngine.Random.Range(0, RowData.Count)];
                    grammarResult.Add(before);
                    first2after = 1;
                }
                else if ((before.Equals(string.Empty) && !after.Equals(string.Empty)) || (!before.Equals(string.Empty) && after.Equals(string.Empty)))//有首数据 向给原数据添加一个数
                {
                    if (!before.Equals(string.Empty))
                    {
                        after = RandomHelper.GetRandom(RowData, before);
                        grammarResult.Add(after);
                    }
                    else if (!after.Equals(string.Empty))
                    {
                        before = RandomHelper.GetRandom(RowData, after);
                        grammarResult.Add(before);
                    }
                }
                else//替换
                {
                    if (first2after == 1)
                    {
                        first2after = 2;
                        before = RandomHelper.GetRandom(RowData, before, after);
                        grammarResult.Add(before);
                    }
                    else if (first2after == 2)
                    {
                        first2after = 1;
                        after = RandomHelper.GetRandom(RowData, before, after);
                        grammarResult.Add(after);
                    }
                }
            }
            else//清除
            {
                before = string.Empty;
                after = string.Empty;
                grammarResult.Add(genDateItem);
            }

        }
        string result = string.Empty;
        foreach (string item in grammarResult)
        {
            result = result + item + "|";
        }
        // Every segment adds one entry, so result ends with one '|' that this Substring removes.
        // An empty grammar gives "|" before the cut and an empty string after it.
        result = result.Substring(0, result.Length - 1);
        return result;
    }

    /// <summary>
    /// 解析语法 加权重 分离出Grammar的权重与总数
    /// </summary>
    /// <param name="grammar"></param>
    /// <returns></returns>
    public static string GetGrammarForRandom_Weights(string grammar)
    {
        List<string> grammarResult = new List<string>();
        List<string> SplitPathList = new List<string>(grammar.Split('|'));
        foreach (string item in SplitPathList)
        {
            if (item.Contains(':'))
            {
                List<string> Weights = new List<string>(item.Split(':'));
                List<string> Paths = new List<string>(Weights[0].Split('*'));
                int itemValue = 0;
                // A count that is neither "n" nor an integer adds nothing for its segment. If no
                // segment adds anything, as with "a*b:x", result stays empty and the final
                // Substring(0, -1) throws ArgumentOutOfRangeException.
                if (Weights[1].Equals("n"))//n意味着
                {
                    Paths = RandomHelper.GetRandomList(Paths, Paths.Count);
                    foreach (var temp in Paths)
                    {
                        grammarResult.Add(temp);
                    }
                }
                else if (int.TryParse(Weights[1], out itemValue))
                {//核心运行方式
                    Paths = RandomHelper.GetRandomList(Paths, itemValue);
                    foreach (var temp in Paths)
                    {
                        grammarResult.Add(temp);
                    }
                }
            }
            else if (item.Contains('*'))
            {
                List<string> RowData = new List<string>(item.Split('*'));
                grammarResult.Add(RowData[UnityEngine.Random.Range(0, RowData.Count)]);
            }
            else
            {
                grammarResult.Add(item);
            }
        }
        string result = string.Empty;
        foreach (string item in grammarResult)
        {
            result = result + item + "|";
        }
        result = result.Substring(0, result.Length - 1);
        return result;
    }

    /// <summary>
    /// 支持路径规则
    /// </summary>
    /// <param name="grammar"></param>
    /// <returns></returns>
    public static List<string> GetGrammarFormat(string grammar)
    {
        List<string> grammarResult = new List<string>();
        List<string> SplitPathList = new List<string>(grammar.Split('|'));
        foreach (string item in SplitPathList)
        {
            if (item.Contains(':'.ToString()))
            {
                List<string> Weights = new List<string>(item.Split(':'));
                List<string> Paths = new List<string>(Weights[0].Split('*'));
                int value = UnityEngine.Random.Range(0, Paths.Count);
                grammarResult.Add(Paths[value]);
            }
            else if (item.Contains('*'.ToString()))
            {
                List<string> RowData = new List<string>(item.Split('*'));
                int value = UnityEngine.Random.Range(0, RowData.Count);
                grammarResult.Add(RowData[value]);
            }
            else
            {
                grammarResult.Add(item);
            }
        }
        return grammarResult;
    }
    /// <summary>
    /// 检查语法合法性
    /// </summary>
    /// <param name="grammar"></param>
    public static List<int> GetGrammarFormatCount(string grammar, string key)
    {
        List<int> grammarResult = new List<int>();
        List<string> SplitPathList = new List<string>(grammar.Split('|'));
        foreach (string item in SplitPathList)
        {
            if (item.Contains(':'.ToString()))
            {
                List<string> Weights = new List<string>(item.Split(':'));
                if (Weights.Count == 2)
                {
                    int value;
                    if (int.TryParse(Weights[1], out value))
                    {
                        if (value <= 1)
                        {
                            Debug.LogError("Error Format LevelID ID=" + key);
                        }
                    }
                    else
                    {
                        Debug.LogError("Error Format LevelID ID=" + key);
                    }
                }
                else
                {
                    Debug.LogError("Error Format LevelID ID=" + key);
                }
            }
        }
        return grammarResult;
    }
    #endregion

    #region 单位路径

    /// <summary>
    /// Finds every path ID whose file name equals name, with a case-sensitive comparison; the file
    /// name is the text after the last '/' of Path. The matching IDs are returned, each followed by
    /// a space, or "Error." when none match. With Path "Units/Car/Truck", the name "Truck" matches.
    /// The name map is rebuilt on every call.
    /// </summary>
    public static string GetSearchID(string name, Dictionary<string, UnitPathData> unitPath)
    {
        string s = string.Empty;
        Dictionary<string, string> data = GetDicUnitPath(unitPath);
        List<string> matchingIds = (from x in data where x.Value.Equals(name) select x.Key).ToList();
        if (matchingIds != null && matchingIds.Count > 0)
        {
            foreach (string k in matchingIds)
            {
                s = s + k + " ";
            }
            return s;
        }
        return "Error.";
    }

    private static Dictionary<string, string> GetDicUnitPath(Dictionary<string, UnitPathData> data)
    {
        Dictionary<string, string> fileNames = new Dictionary<string, string>();
        foreach (KeyValuePair<string, UnitPathData> item in data)
        {
            string path = item.Value.Path;
            // With no '/', LastIndexOf returns -1 and the whole path is kept. A path ending in '/'
            // gives an empty name.
            string name = path.Substring(path.LastIndexOf("/") + 1, path.Length - path.LastIndexOf("/") - 1);            
            fileNames.Add(item.Key, name);
        }
        return fileNames;
    }
    #endregion

    /// <summary>
    /// 机器数据检查 0：10 1:400 2:400 3:0 or 1 4:0 or 1 5:0 or 1
    /// </summary>
    /// <param name="IDM">Data</param>
    /// <returns></returns>
    public static string RobotDataCheck(Dictionary<string, RobotAIData> IDM)
    {
        foreach (KeyValuePair<string, RobotAIData> item in IDM)
        {
            string s = item.Value.Action;
            List<string> SplitJson = new List<string>(s.Split('|'));
            if (SplitJson.Count < 1)
            {
                return "Error Data Lacking ID =" + item.Key;
            }
            foreach (string v in SplitJson)
            {
                List<string> SplitParent = new List<string>(v.Split(':'));
                // An empty Action splits into one empty step and one part, so it fails here with
                // Error Data Child.
                if (SplitParent.Count != 2)
                {
                    return "Error Data Child ID =" + item.Key;
                }
                else
                {
                    int type;
                    if (!int.TryParse(SplitParent[0], out type))
                    {
                        return "Error Data Key Not Int ID =" + item.Key;
                    }
                    int value;
                    if (!int.TryParse(SplitParent[1], out value))
                    {
                        return "Error Data Value Not Int ID =" + item.Key;
                    }

                    if (type != 0 && type != 1 && type != 2 && type != 3 && type != 4 && type != 5)
                    {
                        return "Error Data Type ID=" + item.Key;
                    }

                    if (type == 0)
                    {
                        // Only upper limits are checked for types 0 to 2, so a negative value such
                        // as "1:-5" passes.
                        if (value >= 10)
                        {
                            return "Error Data 0 ID=" + item.Key;
                        }
                    }
                    else if (type == 1)
                    {
                        if (value >= 400)
                        {
                            return "Error Data 1 ID=" + item.Key;
                        }

                    }
                    else if (type == 2)
                    {
                        if (value >= 400)
                        {
                            return "Error Data 2 ID=" + item.Key;
                        }

                    }
                    else if (type == 3)//技能进入CD
                    {
                        if (value != 1)
                        {
                            return "Error Data 3 ID=" + item.Key;
                        }

                    }
                    else if (type == 4)
                    {
                        if (value != 1)
                        {
                            return "Error Data 4 ID=" + item.Key;
                        }

                    }
                    else if (type == 5)
                    {
                        if (value != 1)
                        {
                            return "Error Data 5 ID=" + item.Key;
                        }
                    }
                }
            }
        }
        // Reached only when every step of every entry has passed. The loop returns as soon as any
        // step fails, so at most one error is ever reported.
        return "Success.";
    }
}
