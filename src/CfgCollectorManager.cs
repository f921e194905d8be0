/*
 * Holds every game configuration source for the rest of the game through one lazily created shared
 * instance. When the system initialises, CreateCfg builds and registers the table readers and
 * loads the editor JSON and config-table dictionaries, then LoadCfg asks each registered reader to
 * read its data. The readers and dictionaries are exposed through read-only getters. Sky box
 * assets are loaded separately and only on demand by InitSkyMapData. On system destroy, every
 * registered reader is destroyed and the registration list is emptied.
 */
using UnityEngine;
using System.Collections.Generic;

public class CfgCollectorManager : SystemBase
{
    /// <summary>
    /// Shared lock object that guards the lazy creation in Instance, so two threads reading it at
    /// the same time cannot each build a separate manager.
    /// </summary>
    static object mLock = new object();
    static CfgCollectorManager mInstance = null;
    public static CfgCollectorManager Instance
    {
        get
        {
            // The null check and the assignment both run under the lock, so the first caller
            // creates the manager and every later caller gets that same object.
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new CfgCollectorManager();
                }
                return mInstance;
            }
        }
    }

    /// <summary>
    /// Readers registered by AddCfg, in creation order; LoadCfg and ClearCfg walk this list, so a
    /// reader not added here is never loaded or destroyed by the manager.
    /// </summary>
    private List<CfgCollector> mCfgList;
    private RoadCfgReader mRoadCfgReader;
    private ItemCfgReader mItemCfgReader;
    private MaterialCfgReader mMaterialCfgReader;
    private EnvironmentBackgroundCfgReader mEnvironmentBackgroundCfgReader;
    private SceneryCfgReader mSceneryCfgReader;
    private BossLogicTauntCfgReader mBossLogicTauntCfgReader;
    private BossLogicStandCfgReader mBossLogicStandCfgReader;
    private BossLogicAttackCfgReader mBossLogicAttackCfgReader;
    private BossLogicDeadCfgReader mBossLogicDeadCfgReader;
    private BossLogicEnterCfgReader mBossLogicEnterCfgReader;
    private OnlineCtlCfgReader mOnlineCtlCfgReader;
    private LoadingTipsCfgReader mLoadingTipsCfgReader;
    /// <summary>
    /// Stays null until InitSkyMapData runs, because neither OnSystemInit nor CreateCfg fills it.
    /// </summary>
    private Dictionary<int, Object> SkyMapData;
    /// <summary>
    /// Each path's array index becomes its key in SkyMapData, so index 0 is the desert box and
    /// index 3 the rain box; reordering the array changes the keys callers look up.
    /// </summary>
    private string[] SkyMapDataName = new string[]{
        "SkyBox/SkyBoxDesert",
        "SkyBox/SkyBoxForest",
        "SkyBox/SkyBoxIce",
        "SkyBox/SkyBoxRain"
    };

    #region 编辑器数据
    /// <summary>
    /// These empty dictionaries are what the getters below return before CreateCfg runs; CreateCfg
    /// replaces each one with whatever its loader returns.
    /// </summary>
    Dictionary<string, LevelIDData> LevelEditor = new Dictionary<string, LevelIDData>();//关卡数据
    Dictionary<string, RoadIDData> RoadIDEditor = new Dictionary<string, RoadIDData>();//标线数据
    Dictionary<string, RoadIDData> RoadIDAssistEditor = new Dictionary<string, RoadIDData>();//标线数据Assist
    Dictionary<string, List<string>> RoadChainEditor = new Dictionary<string, List<string>>();//标线链条数据
    Dictionary<string, List<string>> RoadChainAssistEditor = new Dictionary<string, List<string>>();//标线链条数据Assist
    Dictionary<string, UnitInfoDetail> UnitRoadEditor = new Dictionary<string, UnitInfoDetail>();//目标跟随标线数据
    Dictionary<string, UnitInfoDetail> UnitRoadAssistEditor = new Dictionary<string, UnitInfoDetail>();//目标跟随标线数据Assist
    Dictionary<string, UnitPathData> UnitPathEditor = new Dictionary<string, UnitPathData>();//目标跟随路径数据
    Dictionary<string, TaskIDData> TaskIDEditor = new Dictionary<string, TaskIDData>();//路点触发表数据
    Dictionary<string, UnitInfoDetail> MainUnitRoadEditor = new Dictionary<string, UnitInfoDetail>();//关卡玩家路线数据
    Dictionary<string, WayPointIDData> WayPointIDEditor = new Dictionary<string, WayPointIDData>();//Way表
    Dictionary<string, WayPointIDGroupData> WayPointIDGroupEditor = new Dictionary<string, WayPointIDGroupData>();//Way组表
    Dictionary<int, MonsterParData> MonsterParDataEditor = new Dictionary<int, MonsterParData>();//怪物参数表
    Dictionary<int, MonsterOptData> MonsterOptDataEditor = new Dictionary<int, MonsterOptData>();//怪物AI表
    Dictionary<int, VarSpeedData> VarSpeedDataEditor = new Dictionary<int, VarSpeedData>();//怪物组变速度表
    Dictionary<int, PropScriptData> PropScriptDataEditor = new Dictionary<int, PropScriptData>();//怪物组脚本配置表
    Dictionary<int, ShaderDeformGroup> ShaderDeformGroupEditor = new Dictionary<int, ShaderDeformGroup>();//怪物shaderdeform表
    Dictionary<int, ShaderDeformData> ShaderDeformDataEditor = new Dictionary<int, ShaderDeformData>();//怪物shaderdeform表
    Dictionary<int, SkyDeformGroup> SkyDeformGroupEditor = new Dictionary<int, SkyDeformGroup>();//天空盒编辑数据表
    Dictionary<int, SkyDeformData> SkyDeformDataEditor = new Dictionary<int, SkyDeformData>();//天空盒编辑数据表
    Dictionary<int, MaterialData> MaterialDataEditor = new Dictionary<int, MaterialData>();
    #endregion

    /// <summary>
    /// The readers are created and registered in CreateCfg, so these getters answer once the
    /// system is initialised.
    /// </summary>
    public RoadCfgReader pRoadCfgReader { get { return mRoadCfgReader; } }
    public ItemCfgReader pItemCfgReader { get { return mItemCfgReader; } }
    public MaterialCfgReader pMaterialCfgReader { get { return mMaterialCfgReader; } }
    public EnvironmentBackgroundCfgReader pEnvironmentBackgroundCfgReader { get { return mEnvironmentBackgroundCfgReader; } }
    public SceneryCfgReader pSceneryCfgReader { get { return mSceneryCfgReader; } }
    public BossLogicTauntCfgReader pBossLogicTauntCfgReader { get { return mBossLogicTauntCfgReader; } }
    public BossLogicStandCfgReader pBossLogicStandCfgReader { get { return mBossLogicStandCfgReader; } }
    public BossLogicAttackCfgReader pBossLogicAttackCfgReader { get { return mBossLogicAttackCfgReader; } }
    public BossLogicDeadCfgReader pBossLogicDeadCfgReader { get { return mBossLogicDeadCfgReader; } }
    public BossLogicEnterCfgReader pBossLogicEnterCfgReader { get { return mBossLogicEnterCfgReader; } }
    public OnlineCtlCfgReader pOnlineCtlCfgReader { get { return mOnlineCtlCfgReader; } }
    public LoadingTipsCfgReader pLoadingTipsCfgReader { get { return mLoadingTipsCfgReader; } }
    /// <summary>
    /// Returns null until InitSkyMapData has been called at least once.
    /// </summary>
    public Dictionary<int, Object> pSkyMapData { get { return SkyMapData; } }

    #region get编辑器数据
    public Dictionary<string, LevelIDData> pLevelEditor { get { return LevelEditor; } }
    public Dictionary<string, RoadIDData> pRoadIDEditor { get { return RoadIDEditor; } }
    public Dictionary<string, RoadIDData> pRoadIDAssistEditor { get { return RoadIDAssistEditor; } }
    public Dictionary<string, List<string>> pRoadChainEditor { get { return RoadChainEditor; } }
    public Dictionary<string, List<string>> pRoadChainAssistEditor { get { return RoadChainAssistEditor; } }
    public Dictionary<string, UnitInfoDetail> pUnitRoadEditor { get { return UnitRoadEditor; } }
    public Dictionary<string, UnitInfoDetail> pUnitRoadAssistEditor { get { return UnitRoadAssistEditor; } }
    public Dictionary<string, UnitPathData> pUnitPathEditor { get { return UnitPathEditor; } }
    public Dictionary<string, TaskIDData> pTaskIDEditor { get { return TaskIDEditor; } }
    public Dictionary<string, UnitInfoDetail> pMainUnitRoadEditor { get { return MainUnitRoadEditor; } }
    public Dictionary<string, WayPointIDData> pWayPointIDEditor { get { return WayPointIDEditor; } }
    public Dictionary<string, WayPointIDGroupData> pWayPointIDGroupEditor { get { return WayPointIDGroupEditor; } }
    public Dictionary<int, MonsterParData> pMonsterParDataEditor { get { return MonsterParDataEditor; } }
    public Dictionary<int, MonsterOptData> pMonsterOptDataEditor { get { return MonsterOptDataEditor; } }
    public Dictionary<int, VarSpeedData> pVarSpeedDataEditor { get { return VarSpeedDataEditor; } }
    public Dictionary<int, PropScriptData> pPropScriptDataEditor { get { return PropScriptDataEditor; } }
    public Dictionary<int, ShaderDeformGroup> pShaderDeformGroupEditor { get { return ShaderDeformGroupEditor; } }
    public Dictionary<int, ShaderDeformData> pShaderDeformDataEditor { get { return ShaderDeformDataEditor; } }
    public Dictionary<int, SkyDeformGroup> pSkyDeformGroupEditor { get { return SkyDeformGroupEditor; } }
    public Dictionary<int, SkyDeformData> pSkyDeformDataEditor { get { return SkyDeformDataEditor; } }
    public Dictionary<int, MaterialData> pMaterialDataEditor { get { return MaterialDataEditor; } }
    #endregion

    /// <summary>
    /// Only creates the empty reader list; readers and data are not built until the system is
    /// initialised.
    /// </summary>
    public CfgCollectorManager()
    {
        mCfgList = new List<CfgCollector>();
    }

#region 系统
    protected override void OnSystemInit()
    {
        base.OnSystemInit();

        // CreateCfg must run first so that LoadCfg finds the readers in mCfgList; with the order
        // swapped, the list would be empty and no reader would load.
        CreateCfg();
        LoadCfg();
    }

    protected override void OnSystemDestroy()
    {
        base.OnSystemDestroy();

        // Runs after the base teardown and destroys every reader registered during initialisation.
        ClearCfg();
    }

    /// <summary>
    /// Each reader is assigned to its field inside the AddCfg call, so the public getter and the
    /// registration list refer to the same reader object.
    /// </summary>
    void CreateCfg()
    {
        #region 配置读取
        AddCfg(mRoadCfgReader = new RoadCfgReader());
        AddCfg(mItemCfgReader = new ItemCfgReader());
        AddCfg(mMaterialCfgReader = new MaterialCfgReader());
        AddCfg(mEnvironmentBackgroundCfgReader = new EnvironmentBackgroundCfgReader());
        AddCfg(mSceneryCfgReader = new SceneryCfgReader());
        AddCfg(mBossLogicTauntCfgReader = new BossLogicTauntCfgReader());
        AddCfg(mBossLogicStandCfgReader = new BossLogicStandCfgReader());
        AddCfg(mBossLogicAttackCfgReader = new BossLogicAttackCfgReader());
        AddCfg(mBossLogicDeadCfgReader = new BossLogicDeadCfgReader());
        AddCfg(mBossLogicEnterCfgReader = new BossLogicEnterCfgReader());
        // This reader comes from its own shared Instance instead of a new object; AddCfg skips it
        // if that value is null, and the field then stays null as well.
        AddCfg(mOnlineCtlCfgReader = OnlineCtlCfgReader.Instance);
        AddCfg(mLoadingTipsCfgReader = new LoadingTipsCfgReader());
        #endregion

        #region 编辑器数据
        LevelEditor= GameEditorData.LoadJson_LevelID();
        RoadIDEditor = GameEditorData.LoadJson_RoadID("Data/Json/RoadID");
        RoadIDAssistEditor = GameEditorData.LoadJson_RoadID("Data/Json/RoadID_Assist");
        RoadChainEditor = GameEditorData.LoadJson_RoadChain(RoadIDEditor);
        RoadChainAssistEditor = GameEditorData.LoadJson_RoadChain(RoadIDAssistEditor);
        UnitRoadEditor= GameEditorData.LoadJson_UnitRoad("Data/Json/UnitRoad");
        UnitRoadAssistEditor = GameEditorData.LoadJson_UnitRoad("Data/Json/UnitRoad_Assist");
        UnitPathEditor= GameEditorData.LoadJson_UnitPath();
        TaskIDEditor= GameEditorData.LoadJson_TaskID();
        // The main player route uses the same unit-road loader as the two lines above, reading
        // from its own path.
        MainUnitRoadEditor = GameEditorData.LoadJson_UnitRoad("Data/Json/MainRoad");
        WayPointIDEditor= GameEditorData.LoadJson_WayPointID();
        WayPointIDGroupEditor = GameEditorData.LoadJson_WayPointIDGroup();
        // These tables are taken directly from ConfigDataT's dataMap for each row type rather than
        // loaded from a path, so their contents depend on whatever that type holds when CreateCfg
        // runs.
        MonsterParDataEditor = ConfigDataT<MonsterParData>.dataMap;
        MonsterOptDataEditor = ConfigDataT<MonsterOptData>.dataMap;
        VarSpeedDataEditor = ConfigDataT<VarSpeedData>.dataMap;
        PropScriptDataEditor = ConfigDataT<PropScriptData>.dataMap;
        ShaderDeformGroupEditor = ConfigDataT<ShaderDeformGroup>.dataMap;
        ShaderDeformDataEditor = ConfigDataT<ShaderDeformData>.dataMap;
        SkyDeformGroupEditor = ConfigDataT<SkyDeformGroup>.dataMap;
        SkyDeformDataEditor = ConfigDataT<SkyDeformData>.dataMap;
        MaterialDataEditor = ConfigDataT<MaterialData>.dataMap;
        #endregion
    }

    /// <summary>
    /// Loads the sky box assets once; any later call sees a non-null SkyMapData and returns without
    /// reloading.
    /// </summary>
    public void InitSkyMapData()
    {
        if (SkyMapData == null)
        {
            SkyMapData = new Dictionary<int, Object>();
            for (int i = 0; i < SkyMapDataName.Length; i++)
            {
                // Resources.Load returns null for a missing path, and that null is still stored
                // under its index, so a lookup can succeed yet yield no asset.
                var skyMapData = Resources.Load(SkyMapDataName[i]);
                // The dictionary is new and the keys 0 to 3 are distinct, so Add cannot hit a
                // duplicate key here.
                SkyMapData.Add(i, skyMapData);
            }
        }
    }

    /// <summary>
    /// Calls each reader's LoadCfg in registration order, which is the order of the AddCfg calls in
    /// CreateCfg.
    /// </summary>
    void LoadCfg()
    {
        for (int i = 0; i < mCfgList.Count; ++i)
        {
            mCfgList[i].LoadCfg();
        }
    }

    void ClearCfg()
    {
        for (int i = 0; i < mCfgList.Count; ++i)
        {
            // Calls Destroy on each registered reader.
            mCfgList[i].Destroy();
        }

        // Emptying the list after the loop keeps a later LoadCfg or ClearCfg from reaching readers
        // that were already destroyed.
        mCfgList.Clear();
    }

    /// <summary>
    /// Ignores a null reader, so neither LoadCfg nor ClearCfg ever meets a null entry in mCfgList.
    /// </summary>
    void AddCfg(CfgCollector cfg)
    {
        if (cfg != null)
        {
            mCfgList.Add(cfg);
        }
    }
#endregion
}
