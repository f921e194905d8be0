/*
 * Streams road pieces and the props, walls and monsters placed on them ahead of a moving role, and
 * hands objects back to GameSpawnManager pools once they are behind it or out of use.
 * InitExternalData sets the start point, and InitData must run before any other member because it
 * creates every list and resets all cursors. Each chained road is placed at an anchor
 * (RecordEndRoadPosition and rotation), and its "Point/EndPoint" child then becomes the next
 * anchor. After each chained road, UpRoadUnitList advances the cursors curRoadUnitList,
 * curRoadIDList and curLevelList through the level data. SectionUpdate is the per-frame entry: it
 * stores the role state, ticks props and applies any pending z shift; RecycleAll stops it until
 * InitData runs again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SectionLogic
{
    /// <summary>
    /// RoadLogic_NextRoad despawns the oldest queued road once more than 3 are queued, and
    /// RoadLogic only builds a road while curRoadCount is below 3.
    /// </summary>
    private const int MaxRoadCount       = 3;
    /// <summary>
    /// Number of roads InitRoadProp_Point builds when the editor mode is not All.
    /// </summary>
    private const int PreMaxRoadCount    = 2;

    /// <summary>
    /// A prop is culled once its z is more than 50 behind the role: role z 200 gives a limit of
    /// 150, so a prop at z 149 goes and one at 151 stays.
    /// </summary>
    private const float ClearPropsDis    = 50f;
    /// <summary>
    /// Same rule for roads with a larger margin: role z 200 culls a road whose z is below 70.
    /// </summary>
    private const float ClearRoadDis     = 130f;

    /// <summary>
    /// CameraXOff and CameraZOff are half-sizes of a square around PlaneCamera; with the camera at
    /// x 10, a bullet at x 51 or x -31 is recycled.
    /// </summary>
    private const int CameraXOff         = 40;
    private const int CameraZOff         = 40;

    /// <summary>
    /// InitData copies this into both end anchors, so InitExternalData has to be called before
    /// InitData for the offset to apply.
    /// </summary>
    private Vector3 StartOffsetPositon;
    /// <summary>
    /// Passed to every ItemBase.UpdateSectionState call together with RolePosition.
    /// </summary>
    private int RoleState;
    /// <summary>
    /// Added to the step of curPropIDList in PropLogic; nothing in this class assigns it, so it
    /// keeps the int default 0.
    /// </summary>
    private int PropFilterCount;
    /// <summary>
    /// When not empty, a '|'-separated road id list used in place of the level's own list: lookups
    /// switch to GetUnitInfoDetail_Split and UpRoadIDList counts its parts. RepeatSectionData sets
    /// it; NextSectionData and InitData empty it.
    /// </summary>
    private string RoadIDSceneDList;
    private string RoadGroupRandomID;
    /// <summary>
    /// The z amount subtracted from tracked objects on the next ResetRoadPropData after
    /// ChangeRoadPropData.
    /// </summary>
    private float ChangeSpaceDistance;
    private string curRoadID;
    /// <summary>
    /// Handed by ref to GetLevelFilter_RoadIDScene_Chain, so that call can move it; UpSectionData
    /// puts it back to 0.
    /// </summary>
    private int curRoadIDChain;

    /// <summary>
    /// Last role position passed to SectionUpdate; the cull distances for props and roads are
    /// measured from its z.
    /// </summary>
    private Vector3 RolePosition;

    /// <summary>
    /// Raised for every road created and lowered only when RoadLogic recycles one.
    /// </summary>
    private int curRoadCount;
    /// <summary>
    /// Level cursor; UpLevelList moves it forward or back to 1.
    /// </summary>
    private int curLevelList;
    /// <summary>
    /// Index of the current road id inside the level list or inside RoadIDSceneDList.
    /// </summary>
    private int curRoadIDList;
    /// <summary>
    /// Prop cursor that PropLogic compares with curRoadIDList to decide whether the current road id
    /// still needs its props built.
    /// </summary>
    private int curPropIDList;
    /// <summary>
    /// Index into the current UnitInfoDetail's Data that picks the unit RoadUnitInfoData builds
    /// next.
    /// </summary>
    private int curRoadUnitList;
    /// <summary>
    /// True after InitData and after each level rollover in UpRoadIDList; PropLogic then restarts
    /// curPropIDList at 0.
    /// </summary>
    private bool ResetRoadIDList;
    /// <summary>
    /// Set by RecycleAll and cleared only by InitData; while true SectionUpdate does nothing.
    /// </summary>
    private bool RecycleAllFlag;
    /// <summary>
    /// Pending-shift flag that ResetRoadPropData consumes once.
    /// </summary>
    private bool ChangeSpaceDistanceFlag;

    /// <summary>
    /// 上一个星球记录的位置
    /// </summary>
    private Vector3 RecordEndRoadPosition;

    /// <summary>
    /// 上一个星球记录的角度
    /// </summary>
    private Vector3 RecordEndRoadRotation;

    /// <summary>
    /// 上一个道具记录的位置
    /// </summary>
    private Vector3 RecordEndPropPosition;

    /// <summary>
    /// 上一个道具记录的角度
    /// </summary>
    private Vector3 RecordEndPropRotation;

    /// <summary>
    /// Roads checked by RoadLogic's distance cull; mQueueRoad holds the same roads in creation
    /// order.
    /// </summary>
    private List<GameObject> mListRoad;
    /// <summary>
    /// Every live prop; PropAnimation ticks these each frame and ResetRoadPropData shifts them.
    /// </summary>
    private List<GameObject> mListProp;
    /// <summary>
    /// Props created since the last RoadLogic_NextRoad, which calls SetGroundFlag on them and then
    /// empties the list; props from AddProp and CreateProps also collect here.
    /// </summary>
    private List<GameObject> mListCreateProp;
    /// <summary>
    /// Bullets created through AddBullet, ticked and culled by BulletLogic.
    /// </summary>
    private List<GameObject> mListBullet;

    /// <summary>
    /// Removal lists are filled while a live list is walked and emptied afterwards, because
    /// removing from a List inside its own foreach throws InvalidOperationException.
    /// </summary>
    private List<GameObject> mAroundRemoveProp;
    /// <summary>
    /// The Pre lists are later assigned the same reference as their partner, not a copy, so
    /// clearing one clears both.
    /// </summary>
    private List<GameObject> mPreAroundRemoveProp;

    private List<GameObject> mRemoveProp;
    private List<GameObject> mPreRemoveProp;

    private List<GameObject> mRemoveBullet;
    private List<GameObject> mPreRemoveBullet;

    private List<GameObject> mListPropAnimation;

    /// <summary>
    /// Holds at most one road chosen for removal in a RoadLogic pass; set back to null after it is
    /// recycled.
    /// </summary>
    private GameObject mRemoveRoadObj;

    private SectionLogicMode SLMode;

    /// <summary>
    /// First-in first-out record of roads, used for the road cap, the z shift and RecycleAll.
    /// </summary>
    private Queue<GameObject> mQueueRoad;

    /// <summary>
    /// UpLevelList casts SectionData's road mode to this: Normal moves on to the next level, and
    /// TaskCycle repeats the level until TaskCalManager reports the task point finished.
    /// </summary>
    public enum RoadMode
    {
        Normal,
        TaskCycle,
    }

    public SectionLogic()
    {
    }

    /// <summary>
    /// Only stores the start point; InitData is what copies it into the anchors.
    /// </summary>
    public void InitExternalData(Vector3 startPos)
    {
        StartOffsetPositon = startPos;
    }

    /// <summary>
    /// Objects still held in the old lists are not despawned when the lists are recreated here, so
    /// RecycleAll has to run first if anything is live.
    /// </summary>
    public void InitData()
    {
        curRoadCount        = 0;
        curLevelList        = 0;
        curRoadIDList       = 0;
        curPropIDList       = 0;
        curRoadUnitList     = 0;
        ResetRoadIDList     = true;
        RecycleAllFlag      = false;
        ChangeSpaceDistanceFlag = false;

        RolePosition        = Vector3.zero;
        RoadIDSceneDList    = string.Empty;

        RecordEndRoadPosition       = StartOffsetPositon;
        RecordEndRoadRotation       = Vector3.zero;

        RecordEndPropPosition       = StartOffsetPositon;
        RecordEndPropRotation       = Vector3.zero;

        mListRoad              = new List<GameObject>();
        mListProp              = new List<GameObject>();
        mListCreateProp        = new List<GameObject>();
        mListBullet            = new List<GameObject>();
        
        mAroundRemoveProp      = new List<GameObject>();
        mPreAroundRemoveProp   = new List<GameObject>();

        mRemoveProp            = new List<GameObject>();
        mPreRemoveProp         = new List<GameObject>();

        mRemoveBullet          = new List<GameObject>();
        mPreRemoveBullet       = new List<GameObject>();


        mQueueRoad              = new Queue<GameObject>();
    }

    public void SetMode(SectionLogicMode mode)
    {
        // Only stored.
        SLMode = mode;
    }

    /// <summary>
    /// 地图编辑器模式，从选中的星球开始生成
    /// </summary>
    public void InitRoadProp_Point()
    {
        // In the editor's All mode one road is chained per entry counted by RoadIDSceneAllCount,
        // and otherwise only PreMaxRoadCount roads; each call moves the cursors on.
        if (SectionData.Instance.Get_EditorRoadMode() == EditorRoadMode.All)
        {
            int roadListCnt = SectionData.Instance.RoadIDSceneAllCount();
            for (int i = 0; i < roadListCnt; ++i)
            {
                RoadLogic_NextRoad();
            }
        }
        else
        {
            for (int i = 0; i < PreMaxRoadCount; ++i)
            {
                RoadLogic_NextRoad();
            }
        }
    }

	public void InitThirdRoadStep()
	{
		// Delegates straight to Init_Before_Opt.
		Init_Before_Opt();
	}

    /// <summary>
    /// 创建初始场景，加固定道路和道具
    /// </summary>
    public void Init_Before_Opt()
    {
        // Builds the fixed opening layout stored under key "1" of MainUnitInfoScene; the indexer
        // throws KeyNotFoundException if that key is missing.
        UnitInfoDetail uiDetail = SectionData.Instance.MainUnitInfoScene["1"];
        List<UnitInfoData> listData = uiDetail.Data;

        foreach (UnitInfoData item in listData)
        {
            item.Init();
            // CompareTo on strings is culture-aware text ordering rather than numeric, so "10"
            // sorts before "9"; an ID equal to RoadDetailMaxID counts as a prop here, while
            // PropUnitInfoData and CreateProps skip it.
            if (item.CID.CompareTo(GameEditorData.RoadDetailMaxID) < 0)
            {
                // Places the road at the item's own world pose; the anchor and the unit cursors do
                // not move.
                CreateSingleUnitPath_Road(item.CID,
                                            SectionData.Instance.GetUnitPathScene_Path(item.CID),
                                            item.BaseData,
                                            item.GetPosition(),
                                            item.GetRotation(),
                                            item.GetScale());
            }
            else
            {
                // Props are placed at the item position with zero rotation and unit scale; item
                // rotation and scale are not used.
                AddProp(item.CID, SectionData.Instance.GetUnitPathScene_Path(item.CID), item.GetPosition());
            }
        }
    }

    /// <summary>
    /// 预加载场景中所有道具
    /// </summary>
    public void Init_Before_Props()
    {
        // Warms the pool with 4 instances of each prop entry whose Amo is above 0; int.Parse
        // throws FormatException when Amo is not a whole number.
        foreach (KeyValuePair<string, UnitPathData> kv in SectionData.Instance.UnitPathScene)
        {
            if (kv.Key.CompareTo(GameEditorData.RoadDetailMaxID) >= 0)
            {
                int amo = int.Parse(kv.Value.Amo);
                if (amo > 0)
                {
                    PreloadProp(kv.Key, kv.Value.Path, 4);
                }
            }
        }
    }

    public void PreloadRoad(string name, string path, int count = 4)
    {
        // Spawns and immediately despawns, so the object goes back to GameSpawnManager instead of
        // staying in the scene.
        GameObject gameObj = GameSpawnManager.Instance.SpawnRoad(name, path, count).gameObject;
        if (gameObj == null)
        {
            return;
        }
        GameSpawnManager.Instance.DespawnRoad(gameObj);
    }

    public void PreloadProp(string name, string path, int count = 1)
    {
        // Same spawn-then-despawn pattern as PreloadRoad, through the prop pool.
        GameObject gameObj = GameSpawnManager.Instance.SpawnProp(name, path, count).gameObject;
        if (gameObj == null)
        {
            return;
        }
        GameSpawnManager.Instance.DespawnProp(gameObj);
    }

    /// <summary>
    /// Order per frame: store the role state, tick props with it, then apply any pending z shift.
    /// </summary>
    public void SectionUpdate(Vector3 pos, int state)
    {
        if (RecycleAllFlag)
        {
            return;
        }

        RolePosition = pos;
        RoleState = state;

        PropAnimation();
        ResetRoadPropData();
    }

    /// <summary>
    /// 角色挂了，重头开始
    /// </summary>
    public void ClearSection()
    {
        // Only forgets the tracked objects and does not despawn them; mListCreateProp and
        // mListRoad's contents in the pools are left alone.
        if (mListRoad != null)
        {
            mListRoad.Clear();
        }
        if (mListProp != null)
        {
            mListProp.Clear();
        }
        if (mListBullet != null)
        {
            mListBullet.Clear();
        }
        if (mAroundRemoveProp != null)
        {
            mAroundRemoveProp.Clear();
        }
        if (mPreAroundRemoveProp != null)
        {
            mPreAroundRemoveProp.Clear();
        }
        if (mRemoveProp != null)
        {
            mRemoveProp.Clear();
        }
        if (mPreRemoveProp != null)
        {
            mPreRemoveProp.Clear();
        }
        if (mRemoveBullet != null)
        {
            mRemoveBullet.Clear();
        }
        if (mPreRemoveBullet != null)
        {
            mPreRemoveBullet.Clear();
        }
        
        if (mQueueRoad != null)
        {
            mQueueRoad.Clear();
        }
        
    }

    /// <summary>
    /// The shift is applied on the next SectionUpdate, so two calls before an update keep only the
    /// last minusZ.
    /// </summary>
    public void ChangeRoadPropData(float minusZ)
    {
        ChangeSpaceDistanceFlag = true;
        ChangeSpaceDistance = minusZ;
    }

    /// <summary>
    /// 浮点数运算有问题，必要的时候还原回中心坐标，避免出问题
    /// </summary>
    public void ResetRoadPropData()
    {
        // Moves props, queued roads, bullets and the road anchor back by the same z, so their
        // spacing is kept: with a shift of 1000, a prop at z 1025 moves to 25 and an anchor at
        // 1100 to 100.
        if (ChangeSpaceDistanceFlag)
        {
            ChangeSpaceDistanceFlag = false;
            foreach (GameObject item in mListProp)
            {
                Vector3 _pos = item.transform.position;
                item.transform.position = new Vector3(_pos.x, _pos.y, _pos.z - ChangeSpaceDistance);
            }

            foreach (GameObject item in mQueueRoad)
            {
                Vector3 _pos = item.transform.position;
                item.transform.position = new Vector3(_pos.x, _pos.y, _pos.z - ChangeSpaceDistance);
            }

            foreach (GameObject item in mListBullet)
            {
                Vector3 _pos = item.transform.position;
                item.transform.position = new Vector3(_pos.x, _pos.y, _pos.z - ChangeSpaceDistance);
            }
            
            // RecordEndPropPosition is not shifted here; PropLogic and RoadLogic_NextRoad copy it
            // from the road anchor before use.
            Vector3 _posEndRoad = RecordEndRoadPosition;
            RecordEndRoadPosition = new Vector3(_posEndRoad.x, _posEndRoad.y, _posEndRoad.z - ChangeSpaceDistance);
        }
    }

    /// <summary>
    /// 按照传入的保存数据创建场景，内配障碍
    /// </summary>
    public void CreateProps(Vector3 pos, string key)
    {
        // Lays out a saved set by adding pos to each item's position, without rotating the set;
        // only CIDs that sort after RoadDetailMaxID are built.
        List<UnitInfoData> listData = SectionData.Instance.GetUnitInfoDetail_Key(key).Data;
        foreach (UnitInfoData item in listData)
        {
            if (item.CID.CompareTo(GameEditorData.RoadDetailMaxID) > 0)
            {
                item.Init();

                CreateUnitPath_Prop(item.CID, SectionData.Instance.GetUnitPathScene_Path(item.CID),
                                        item.BaseData,
                                        item.GetPosition(),
                                        item.GetRotation(),
                                        item.GetScale(),
                                        pos,
                                        null,
                                        null);
            }
        }
    }

    public Transform AddProp(string name, string path, Vector3 pos)
    {
        // Uses the branch of CreateUnitPath_Prop that sets localPosition to Vector3.zero plus pos,
        // with BaseData "0".
        return CreateUnitPath_Prop(name, path, "0",
                                        Vector3.zero,
                                        Vector3.zero,
                                        Vector3.one,
                                        pos,
                                        null,
                                        null);
    }

    public Transform AddBullet(string name, string path, Vector3 pos)
    {
        // Bullets are set by world position: Vector3.zero plus pos.
        return CreateUnit_Bullet(name, path, "0",
                                        Vector3.zero,
                                        Vector3.zero,
                                        Vector3.one,
                                        pos);
    }

    /// <summary>
    /// 回收目前场景中所有地图、障碍和子弹，避免下一个场景开始的时候出问题
    /// </summary>
    public void RecycleAll()
    {
        // The flag is set first so SectionUpdate stops touching the lists while they are emptied.
        RecycleAllFlag = true;
        int cnt;

        List<GameObject> copyMList_Prop = new List<GameObject>();
        List<GameObject> copyMList_Bullet = new List<GameObject>();
        List<GameObject> copyMList_PreProp = new List<GameObject>();
        List<GameObject> copyMList_PreBullet = new List<GameObject>();

        List<GameObject> copyQueue_Road = new List<GameObject>();

        // Props are copied first, so removing them from mListProp does not change the list being
        // walked.
        if (mListProp != null)
        {
            foreach (GameObject item in mListProp)
            {
                copyMList_Prop.Add(item);
            }
        }

        if (copyMList_Prop != null && copyMList_Prop.Count > 0)
        {
            copyMList_PreProp = copyMList_Prop;    
            foreach (GameObject item in copyMList_PreProp)
            {
                mListProp.Remove(item);
                RecycleProp(item);
            }

            copyMList_Prop.Clear();
        }

        if (mQueueRoad != null && mQueueRoad.Count > 0)
        {
            // Count is read once because each Dequeue shrinks it; the queued roads go back to the
            // pool, but mListRoad keeps its entries.
            cnt = mQueueRoad.Count;
            for (int i = 0; i < cnt; ++i)
            {
                GameObject item = mQueueRoad.Dequeue();
                RecycleRoad(item);
            }
            mQueueRoad.Clear();
        }

        // Bullets follow the same copy-then-remove pattern as props.
        if (mListBullet != null )
        {
            foreach (GameObject item in mListBullet)
            {
                copyMList_Bullet.Add(item);
            }
        }

        if (copyMList_Bullet != null && copyMList_Bullet.Count > 0)
        {
            copyMList_PreBullet = copyMList_Bullet;
            foreach (GameObject item in copyMList_PreBullet)
            {
                mListBullet.Remove(item);
                RecycleBullet(item);
            }

            copyMList_Bullet.Clear();
        }
        
    }

    private void PropAnimation()
    {
        // An index loop over the live list; a prop without an ItemBase component throws
        // NullReferenceException here.
        for (int i = 0; i < mListProp.Count; ++i)
        {
            ItemBase item = mListProp[i].GetComponent<ItemBase>();
            // Inactive props still get ticked when UseScheduledReset is set.
            if (item.gameObject.activeInHierarchy || item.UseScheduledReset)
            {
                item.UpdateSectionState(Time.deltaTime, RolePosition, RoleState, curLevelList);
            }
        }
    }

    /// <summary>
    /// Removes the prop from mListProp, so it must not be called inside a foreach over that list.
    /// </summary>
    public void PropRecycle(GameObject go)
    {
        go.SetActive(false);
        mListProp.Remove(go);
        RecycleProp(go);
    }

    /// <summary>
    /// 固定障碍
    /// </summary>
    private void PropLogic()
    {
        // Builds props for the current road id when the prop cursor has not passed it:
        // curRoadIDList 2 and curPropIDList 2 builds and raises the cursor to 3, so nothing is
        // built again until curRoadIDList reaches 3.
        if (curPropIDList <= curRoadIDList || ResetRoadIDList)
        {
            if (ResetRoadIDList)
            {
                ResetRoadIDList = false;
                curPropIDList = 0;
            }

            // Props for this road id are laid out from the end of the last chained road.
            RecordEndPropPosition = RecordEndRoadPosition;

            UnitInfoDetail uiDetail;
            if (RoadIDSceneDList != string.Empty)
            {
                uiDetail = SectionData.Instance.GetUnitInfoDetail_Split(RoadIDSceneDList, curRoadIDList);
            }
            else
            {
                uiDetail = SectionData.Instance.GetUnitInfoDetail(curLevelList, curRoadIDList);
            }
            
            PropUnitInfoData(uiDetail);
            curPropIDList += (1 + PropFilterCount);
        }
        // Culls props that are far enough behind the role or deactivated; removal waits until
        // after the walk.
        foreach (GameObject item in mListProp)
        {
            //Z轴超过障碍物清理考虑到障碍有可能X轴是偏移的
            if (RolePosition.z - ClearPropsDis > item.transform.position.z || !item.activeSelf)
            {
                mRemoveProp.Add(item);
            }
        }
        if (mRemoveProp != null && mRemoveProp.Count > 0)
        {
            // Assigns the same reference, so the Clear after the loop empties both fields.
            mPreRemoveProp = mRemoveProp;
            foreach (GameObject item in mPreRemoveProp)
            {
                mListProp.Remove(item);
                RecycleProp(item);
            }
            mRemoveProp.Clear();
        }

        // Also recycles any props still listed by ClearAroundProps.
        if (mAroundRemoveProp != null && mAroundRemoveProp.Count > 0)
        {
            mPreAroundRemoveProp = mAroundRemoveProp;
            foreach (GameObject item in mPreAroundRemoveProp)
            {
                mListProp.Remove(item);
                RecycleProp(item);
            }
            mAroundRemoveProp.Clear();
        }
    }

    /// <summary>
    /// Square test around pos: a prop is removed only when both its z and x gaps are below x and
    /// its ItemBase has ClearOut. With pos (0,0,100) and x 5, a prop at (3,0,104) goes and one at
    /// (6,0,100) stays.
    /// </summary>
    public void ClearAroundProps(Vector3 pos, float x)
    {
        mAroundRemoveProp.Clear();

        foreach (GameObject item in mListProp)
        {
            if (Mathf.Abs(pos.z - item.transform.position.z) < x)
            {
                if (Mathf.Abs(pos.x - item.transform.position.x) < x)
                {
                    ItemBase _item = item.GetComponent<ItemBase>();
                    if (_item.ClearOut)
                    {
                        mAroundRemoveProp.Add(item);
                    }
                }
            }
        }

        // Recycling happens after the search because PropRecycle removes from mListProp.
        foreach (GameObject item in mAroundRemoveProp)
        {
            PropRecycle(item);
        }
    }

    /// <summary>
    /// 墙体创建、怪物创建
    /// </summary>
    /// <param name="_uiDetail"></param>
    private void PropUnitInfoData(UnitInfoDetail _uiDetail)
    {
        // A temporary empty GameObject acts as the frame at the road anchor's position and
        // rotation, so each prop's stored local pose is turned into a world pose along the road.
        List<UnitInfoData> listData = _uiDetail.Data;
        GameObject tfRelatively = new GameObject(string.Empty);
        tfRelatively.transform.position = Vector3.zero;
        tfRelatively.transform.eulerAngles = Vector3.zero;
        tfRelatively.transform.localScale = Vector3.one;
        tfRelatively.transform.eulerAngles = RecordEndRoadRotation;
        tfRelatively.transform.position = RecordEndRoadPosition;
        foreach (UnitInfoData item in listData)
        {
            if (item.CID.CompareTo(GameEditorData.RoadDetailMaxID) > 0)
            {
                item.Init();

                CreateUnitPath_Prop(item.CID, SectionData.Instance.GetUnitPathScene_Path(item.CID),
                                        item.BaseData,
                                        item.GetPosition(),
                                        item.GetRotation(),
                                        item.GetScale(),
                                        RecordEndPropPosition,
                                        null,
                                        tfRelatively.transform);
            }
        }

        // Each group gets its own frame as a child of the road frame, so the group's local pose is
        // applied on top of the anchor's.
        List<UnitInfoDataGroup> listDataGroup = _uiDetail.DataGroup;
        foreach (UnitInfoDataGroup itemGroup in listDataGroup)
        {
            itemGroup.Init();

            GameObject tfRelatively2 = new GameObject(string.Empty);
            tfRelatively2.transform.parent = tfRelatively.transform;
            tfRelatively2.transform.localPosition = itemGroup.GetPosition();
            tfRelatively2.transform.localEulerAngles = itemGroup.GetRotation();
            tfRelatively2.transform.localScale = itemGroup.GetScale();

            List<UnitInfoData> listDataGroup_Group = itemGroup.Data;
            foreach (UnitInfoData itemGroup_Group in listDataGroup_Group)
            {
                if (itemGroup_Group.CID.CompareTo(GameEditorData.RoadDetailMaxID) > 0)
                {
                    itemGroup_Group.Init();
                    // Passes the group frame as _tfRelatively and the road frame as tfParent; in
                    // CreateUnitPath_Prop that case parents to the group frame, and tfParent only
                    // picks the branch.
                    CreateUnitPath_Prop(itemGroup_Group.CID, SectionData.Instance.GetUnitPathScene_Path(itemGroup_Group.CID),
                                            itemGroup_Group.BaseData,
                                            itemGroup_Group.GetPosition(),
                                            itemGroup_Group.GetRotation(),
                                            itemGroup_Group.GetScale(),
                                            RecordEndPropPosition,
                                            tfRelatively2.transform,
                                            tfRelatively.transform);
                }
            }

            // Props were moved back to their old parent, so destroying the frames does not take
            // them along; Object.Destroy runs at the end of the frame.
            Object.Destroy(tfRelatively2);
        }

        Object.Destroy(tfRelatively);
    }

    /// <summary>
    /// 创建物件：墙体、怪物、石头啥的
    /// </summary>
    private Transform CreateUnitPath_Prop(string name, string path, string BaseData
                                            , Vector3 position, Vector3 rotation, Vector3 scale
                                            , Vector3 relativePos
                                            , Transform _tfRelatively = null
                                            , Transform tfParent = null)
    {
        // Puts the object under a frame, sets local position, rotation and scale there, and then
        // puts back its old parent; setting Transform.parent keeps the world pose, so the
        // frame-relative placement survives the move back.
        Transform tfTemp = GameSpawnManager.Instance.SpawnProp(name, path, 1);
        if (tfParent == null)
        {
            if (_tfRelatively != null)
            {
                Transform tfPropP = tfTemp.parent;
                tfTemp.parent = _tfRelatively;
                tfTemp.localPosition = position;
                tfTemp.localEulerAngles = rotation;
                tfTemp.localScale = scale;
                tfTemp.parent = tfPropP;
            }
            else
            {
                // With no frame, relativePos is added to the stored position and both are used as
                // a local position.
                tfTemp.localPosition = position + relativePos;
                tfTemp.localEulerAngles = rotation;
                tfTemp.localScale = scale;
            }
        }
        else
        {
            // With only tfParent given, tfParent itself serves as the frame.
            if(_tfRelatively == null)
            {
                Transform tfPropP = tfTemp.parent;
                tfTemp.parent = tfParent;
                tfTemp.localPosition = position;
                tfTemp.localEulerAngles = rotation;
                tfTemp.localScale = scale;
                tfTemp.parent = tfPropP;
            }
            else
            {
                Transform tfPropP = tfTemp.parent;
                tfTemp.parent = _tfRelatively;
                tfTemp.localPosition = position;
                tfTemp.localEulerAngles = rotation;
                tfTemp.localScale = scale;
                tfTemp.parent = tfPropP;    
            }
        }
        // Tracked twice: mListProp for updates and culling, mListCreateProp until
        // RoadLogic_NextRoad sets the ground flag.
        mListCreateProp.Add(tfTemp.gameObject);
        mListProp.Add(tfTemp.gameObject);

        // The prefab must carry BaseBase and ItemBase components, or GetComponent returns null and
        // this line throws.
        tfTemp.GetComponent<BaseBase>().BaseData = BaseData;
        tfTemp.GetComponent<ItemBase>().Init();
        // Init_Mode gets true only in the editor's All mode.
        tfTemp.GetComponent<ItemBase>().Init_Mode(SectionData.Instance.Get_EditorRoadMode() == EditorRoadMode.All);
        return tfTemp;
    }

    private void RecycleProp(GameObject go)
    {
        // A Unity object that is already destroyed also compares equal to null here.
        if (go == null)
        {
            return;
        }

        GameSpawnManager.Instance.DespawnProp(go);
    }
    
    /// <summary>
    /// 固定地图
    /// </summary>
    private void RoadLogic()
    {
        // Builds at most one road per pass while fewer than 3 exist, and culls at most one road
        // per pass.
        if (curRoadCount < MaxRoadCount)
        {
            UnitInfoDetail uiDetail;
            if (RoadIDSceneDList != string.Empty)
            {
                uiDetail = SectionData.Instance.GetUnitInfoDetail_Split(RoadIDSceneDList, curRoadIDList);
            }
            else
            {
                uiDetail = SectionData.Instance.GetUnitInfoDetail(curLevelList, curRoadIDList);
            }

            RoadUnitInfoData(uiDetail);
        }
        foreach (GameObject item in mListRoad)
        {
            if(RolePosition.z - ClearRoadDis > item.transform.position.z || !item.activeSelf)
            {
                mRemoveRoadObj = item;
                // Stops at the first match so the list is changed only after the loop; with two
                // roads behind, the second is culled on the next pass.
                break;
            }
        }
        if(mRemoveRoadObj != null)
        {            
            mListRoad.Remove(mRemoveRoadObj);
            RecycleRoad(mRemoveRoadObj);
            mRemoveRoadObj = null;

            curRoadCount -= 1;
        }
    }
    
    /// <summary>
    /// 创建星球
    /// </summary>
    /// <param name="_uiDetail"></param>
    private void RoadUnitInfoData(UnitInfoDetail _uiDetail)
    {
        // The unit is picked by curRoadUnitList, and an index past the end of Data throws
        // ArgumentOutOfRangeException. When the picked unit is not a road, nothing is built and
        // the cursors stay put, because the advance happens inside CreateUnitPath_Road.
        UnitInfoData item = _uiDetail.Data[curRoadUnitList];
        if (item.CID.CompareTo(GameEditorData.RoadDetailMaxID) < 0)
        {
            item.Init();

            // The frame puts the road's stored local pose at the current anchor.
            GameObject tfRelatively = new GameObject(string.Empty);
            tfRelatively.transform.position = Vector3.zero;
            tfRelatively.transform.eulerAngles = Vector3.zero;
            tfRelatively.transform.localScale = Vector3.one;
            tfRelatively.transform.eulerAngles = RecordEndRoadRotation;
            tfRelatively.transform.position =   RecordEndRoadPosition;
            CreateUnitPath_Road(item.CID, SectionData.Instance.GetUnitPathScene_Path(item.CID),
                                    item.BaseData,
                                    item.GetPosition(),
                                    item.GetRotation(),
                                    item.GetScale(),
                                    tfRelatively.transform);

            Object.Destroy(tfRelatively);
        }
    }
    
    /// <summary>
    /// Without tfParent, the EndPoint's world position is read before the road is moved, then the
    /// road is set at the anchor and that position is added. A road spawned at the origin with its
    /// EndPoint at (0,0,60), placed at anchor z 120, moves the anchor to z 180; the position
    /// argument is not used on this path.
    /// </summary>
    private void CreateUnitPath_Road(string name, string path, string BaseData
                                            , Vector3 position, Vector3 rotation, Vector3 scale
                                            , Transform tfParent = null)
    {
        Transform tfTemp = GameSpawnManager.Instance.SpawnRoad(name, path, 1);

        if (tfParent == null)
        {
            // FindChild returns null when the prefab lacks a "Point/EndPoint" child, and reading
            // its position then throws.
            Vector3 v = tfTemp.FindChild("Point/EndPoint").position;

            tfTemp.position = RecordEndRoadPosition;
            tfTemp.eulerAngles = rotation;
            tfTemp.localScale = scale;

            //组合
            RecordEndRoadPosition += v;
        } 
        else
        {
            // With a frame, the road takes its local pose in the frame, and the EndPoint's world
            // position and rotation become the next anchor, so turns carry through to the roads
            // that follow.
            Transform tfRP = tfTemp.parent;
            tfTemp.parent = tfParent;
            tfTemp.localPosition = position;
            tfTemp.localEulerAngles = rotation;
            tfTemp.localScale = scale;
            tfTemp.parent = tfRP;


            Transform tfET = tfTemp.FindChild("Point/EndPoint");
            RecordEndRoadPosition = tfET.position;
            RecordEndRoadRotation = tfET.eulerAngles;
        }


        tfTemp.GetComponent<BaseBase>().BaseData = BaseData;
        tfTemp.GetComponent<RoadBase>().Init(SkyBoxLogic.Instance.GetSkyStyle());

        // The count, both road records and the cursor advance happen only after placement
        // succeeds.
        curRoadCount++;
        mListRoad.Add(tfTemp.gameObject);

        mQueueRoad.Enqueue(tfTemp.gameObject);

        UpRoadUnitList();
    }

    private void CreateSingleUnitPath_Road(string name, string path, string BaseData
                                            , Vector3 position, Vector3 rotation, Vector3 scale)
    {
        // Places the road by world pose only: the anchor and unit cursors are not moved, though it
        // still counts toward curRoadCount and the queue.
        Transform tfTemp = GameSpawnManager.Instance.SpawnRoad(name, path, 1);

        tfTemp.position = position;
        tfTemp.eulerAngles = rotation;
        tfTemp.localScale = scale;

        tfTemp.GetComponent<BaseBase>().BaseData = BaseData;
        tfTemp.GetComponent<RoadBase>().Init(SkyBoxLogic.Instance.GetSkyStyle());

        curRoadCount++;
        mListRoad.Add(tfTemp.gameObject);

        mQueueRoad.Enqueue(tfTemp.gameObject);
    }

    public void RecycleRoad(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        GameSpawnManager.Instance.DespawnRoad(go);
    }

    /// <summary>
    /// 固定地图、障碍生成
    /// </summary>
    public void RoadLogic_NextRoad()
    {
        // Props are built before the road because PropUnitInfoData uses the anchor of the previous
        // road's end, and RoadUnitInfoData then moves that anchor to the new road's EndPoint.
        RecordEndPropPosition = RecordEndRoadPosition;

        UnitInfoDetail uiDetail;
        if (RoadIDSceneDList != string.Empty)
        {
            uiDetail = SectionData.Instance.GetUnitInfoDetail_Split(RoadIDSceneDList, curRoadIDList);
        }
        else
        {
            uiDetail = SectionData.Instance.GetUnitInfoDetail(curLevelList, curRoadIDList);
        }

        PropUnitInfoData(uiDetail);
        RoadUnitInfoData(uiDetail);

        // The ground flag goes to every prop created since the last call, including those from
        // AddProp or CreateProps.
        foreach (GameObject item in mListCreateProp)
        {
            ItemBase _item = item.GetComponent<ItemBase>();

            if (_item != null)
            {
                _item.SetGroundFlag();
            }
        }
        mListCreateProp.Clear();

        // In All mode every road stays, so the editor can show the whole chain.
        if (SectionData.Instance.Get_EditorRoadMode() == EditorRoadMode.All)
        {
            return;
        }

        // Only one road is dropped per call: when the queue reaches 4 the oldest goes. It leaves
        // the queue only, and mListRoad still holds it.
        if (mQueueRoad.Count > MaxRoadCount)
        {
            GameObject item = mQueueRoad.Dequeue();
            RecycleRoad(item);
        }
    }

    private void BulletLogic()
    {
        // No culling box exists without the camera, so bullets are neither ticked nor culled then.
        if (PlaneCamera.Instance == null)
        {
            return;
        }
        
        for (int i = 0; i < mListBullet.Count; ++i)
        {
            ItemBase item = mListBullet[i].GetComponent<ItemBase>();
            item.UpdateSectionState(Time.deltaTime, RolePosition, RoleState, curLevelList);
        }

        Vector3 vecTempCam = PlaneCamera.Instance.transform.position;
        foreach(GameObject item in mListBullet)
        {
            Vector3 vecTempP = item.transform.position;
            // Bullets outside the square around the camera, or deactivated, are marked and removed
            // after the walk.
            if (vecTempP.x > vecTempCam.x + CameraXOff || vecTempP.x < vecTempCam.x - CameraXOff
                || vecTempP.z > vecTempCam.z + CameraZOff || vecTempP.z < vecTempCam.z - CameraZOff || !item.activeSelf)
            {
                mRemoveBullet.Add(item);
            }
        }
        if (mRemoveBullet != null && mRemoveBullet.Count > 0)
        {
            mPreRemoveBullet = mRemoveBullet;
            foreach (GameObject item in mPreRemoveBullet)
            {
                mListBullet.Remove(item);
                RecycleBullet(item);
            }

            mRemoveBullet.Clear();
        }
    }
    
    /// <summary>
    /// 创建子弹
    /// </summary>
    private Transform CreateUnit_Bullet(string name, string path, string BaseData
                                                , Vector3 position, Vector3 rotation, Vector3 scale, Vector3 relativePos)
    {
        // Bullets come from the SpawnPool1 pool and are placed in world space, unlike props.
        Transform tfTemp = GameSpawnManager.Instance.SpawnPool1(name, path, 1);

        tfTemp.position = position + relativePos;
        tfTemp.eulerAngles = rotation;
        tfTemp.localScale = scale;
        mListBullet.Add(tfTemp.gameObject);

        tfTemp.GetComponent<BaseBase>().BaseData = BaseData;
        tfTemp.GetComponent<ItemBase>().Init();
        return tfTemp;
    }

    private void RecycleBullet(GameObject go)
    {
        if (go == null)
        {
            return;
        }

        GameSpawnManager.Instance.DespawnPool1(go);
    }
    
    private void UpSectionData()
    {
         // Returns the road id, unit and chain cursors to the start of a level.
         curRoadIDList   = 0;
         curRoadUnitList = 0;
         curRoadIDChain  = 0;
    }

    private void RepeatSectionData()
    {
        // Replays the same level through a chain list, and curRoadIDChain may be moved by the
        // call; the cursors restart at 0.
        RoadIDSceneDList = SectionData.Instance.GetLevelFilter_RoadIDScene_Chain(curLevelList, ref curRoadIDChain);

        curRoadIDList = 0;
        curRoadUnitList = 0;
    }

    private void NextSectionData()
    {
        // Clearing the override list makes later lookups use the new level's own road ids.
        RoadIDSceneDList = string.Empty;
        SectionData.Instance.UpSectionPlayerData();

        curLevelList++;
        UpSectionData();
    }

    private void EndlessSection()
    {
        SectionData.Instance.UpSectionPlayerData();

        // After the last level the cursor goes back to 1, not 0.
        curLevelList = 1;
        UpSectionData();
    }

    private void UpLevelList()
    {
        // With a count of 5, rolling over at level 4 moves to 5, and rolling over at 5 goes to
        // EndlessSection and back to level 1.
        if (curLevelList < SectionData.Instance.GetLevelSceneCount())
        {
            // A mode value matching neither case leaves the level and cursors as they are.
            switch((RoadMode)SectionData.Instance.GetRoadMode(curLevelList))
            {
                case RoadMode.Normal:
                    NextSectionData();
                    break;
                case RoadMode.TaskCycle:
                    // TaskCycle advances only after the task point is finished, clearing task info
                    // first; otherwise the level repeats.
                    if (TaskCalManager.Instance.GetFinishPoint())
                    {
                        TaskCalManager.Instance.CleanTaskInfo();
                        NextSectionData();
                    }
                    else
                    {
                        RepeatSectionData();
                    }
                    break;
            }
        }
        else
        {
            EndlessSection();
        }
    }

    private void UpRoadIDList()
    {
        int roadIdListCnt = 0;
        if (RoadIDSceneDList != string.Empty)
        {
            // The count comes from the '|'-separated parts: "a|b|c" gives 3, so cursor values 0
            // and 1 advance and 2 rolls over to the next level.
            roadIdListCnt = RoadIDSceneDList.Split('|').Length;
        }
        else
        {
            roadIdListCnt = SectionData.Instance.GetRoadIDListCount(curLevelList);
        }

        if (curRoadIDList < roadIdListCnt - 1)
        {
            curRoadIDList++;
            curRoadUnitList = 0;
        }
        else
        {
            UpLevelList();
            // Set after the level change so PropLogic restarts its prop cursor at 0 for the new
            // list.
            ResetRoadIDList = true;
        }
    }
	
    private void UpRoadUnitList()
    {
        UnitInfoDetail uiDetail;
        if (RoadIDSceneDList != string.Empty)
        {
            uiDetail = SectionData.Instance.GetUnitInfoDetail_Split(RoadIDSceneDList, curRoadIDList);
        }
        else
        {
            uiDetail = SectionData.Instance.GetUnitInfoDetail(curLevelList, curRoadIDList);
        }

        // Its return value is not used; it is called before GetRoadList reads the list.
        uiDetail.GetUnitList();

        // With 3 roads in the list, unit indexes 0 and 1 step forward, and after index 2 the
        // cursor moves on to the next road id.
        if (curRoadUnitList < uiDetail.GetRoadList().Count - 1)
        {
            curRoadUnitList++;
        }
        else
        {
            UpRoadIDList();
        }
    }
}
