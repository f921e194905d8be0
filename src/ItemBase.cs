using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the track items the section logic spawns. It drives the item's AniBase (Init,
/// ResetBaseData from BaseData, StartAni once grounded and the role is within PropStartDis,
/// the per-frame update through UpdateState), sets up the BaseColliders under the collider nodes
/// of child 0, and hands the item back to the section when recycled.
/// </summary>
public class ItemBase : BaseBase
{
    protected const string ColliderNode = "Collider";
    protected const string ColliderHeadNode = "ColliderHead";
    protected const string ColliderPoleNode = "Pole";
    protected const string ColliderReversePoleNode = "ReversePole";
    protected const string ColliderThirdStatePoleNode = "ThirdStatePole";

    [SerializeField]
    protected PropType type;
    [SerializeField]
    protected int typeData;

    /// <summary>
    /// ClearAroundProps may take this item away.
    /// </summary>
    public bool ClearOut;
    /// <summary>
    /// Within HitAwayDis an invincible role meets the head colliders instead of the normal ones.
    /// </summary>
    public bool HitAwayInvincible;
    public float HitAwayDis;
    protected bool HitAwayState;
    /// <summary>
    /// Distance to the role at the last update.
    /// </summary>
    protected float V3DISTANCE;

    protected AniBase aniBase;
    private bool mGroundFlag;
    private bool mStartAni;

    /// <summary>
    /// The item finds its AniBase when it is made, so one that the section does not init (an
    /// obstacle's FrontTrigger-layer head) still hands FlyRecycleParent to it.
    /// </summary>
    void Awake()
    {
        aniBase = GetComponent<AniBase>();
    }

    public virtual void Init()
    {
        OrgV3Pos = transform.position;
        OrgV3Rot = transform.eulerAngles;
        OrgV3Scale = transform.localScale;
        OrgBaseData = BaseData;
        CurScheduledTime = 0;
        HitAwayState = false;
        mStartAni = false;

        if (aniBase != null)
        {
            aniBase.Init();
            aniBase.ResetBaseData(int.Parse(BaseData));
        }
    }

    /// <summary>
    /// In the All road mode every piece is laid at once, so the item stands on its road already;
    /// otherwise it waits for SetGroundFlag.
    /// </summary>
    public void Init_Mode(bool allMode)
    {
        mGroundFlag = allMode;
    }

    /// <summary>
    /// The road under the item has been laid.
    /// </summary>
    public void SetGroundFlag()
    {
        mGroundFlag = true;
    }

    public virtual void UpdateSectionState(float deltaTime, Vector3 pos, int state, int section)
    {
        if (!gameObject.activeSelf)
        {
            ScheduledReset(deltaTime);
            return;
        }
        V3DISTANCE = Vector3.Distance(transform.position, pos);
        if (!mStartAni && mGroundFlag && V3DISTANCE < PropStartDis)
        {
            mStartAni = true;
            if (aniBase != null)
            {
                aniBase.StartAni();
            }
        }
        UpdateState(deltaTime, pos, state, section);
    }

    /// <summary>
    /// Per-frame work of the item; subclasses step their AniBase after calling this.
    /// </summary>
    protected virtual void UpdateState(float deltaTime, Vector3 pos, int state, int section)
    {
    }

    /// <summary>
    /// A hidden item with UseScheduledReset comes back where it started after MaxScheduledTime.
    /// </summary>
    private void ScheduledReset(float deltaTime)
    {
        if (!UseScheduledReset)
        {
            return;
        }
        CurScheduledTime += deltaTime;
        if (CurScheduledTime >= MaxScheduledTime)
        {
            transform.position = OrgV3Pos;
            transform.eulerAngles = OrgV3Rot;
            transform.localScale = OrgV3Scale;
            BaseData = OrgBaseData;
            gameObject.SetActive(true);
            Init();
        }
    }

    /// <summary>
    /// Adds the collider node of that name under child 0, if there is one.
    /// </summary>
    protected void AddTransform(ref List<Transform> list, string node)
    {
        Transform t = GetNode(node);
        if (t != null)
        {
            list.Add(t);
        }
    }

    /// <summary>
    /// Inits the BaseCollider of every child of the nodes with this item's type and data.
    /// </summary>
    protected void InitBaseCollider(List<Transform> nodes, PropType _type, int _typeData)
    {
        foreach (Transform node in nodes)
        {
            for (int i = 0; i < node.childCount; i++)
            {
                BaseCollider bc = node.GetChild(i).GetComponent<BaseCollider>();
                if (bc != null)
                {
                    bc.Init(_type, _typeData, BaseData);
                }
            }
        }
    }

    protected void SetColliderTransform(string node, bool flag)
    {
        Transform t = GetNode(node);
        if (t != null)
        {
            t.gameObject.SetActive(flag);
        }
    }

    private Transform GetNode(string node)
    {
        return transform.childCount > 0 ? transform.GetChild(0).Find(node) : null;
    }

    /// <summary>
    /// Takes the item off the track: hidden until its scheduled reset, or handed back to the
    /// section (untracked and despawned).
    /// </summary>
    public void RecycleParent()
    {
        if (UseScheduledReset)
        {
            CurScheduledTime = 0;
            gameObject.SetActive(false);
        }
        else if (SceneSectionManager.Instance != null)
        {
            SceneSectionManager.Instance.PropRecycle(gameObject);
        }
        else
        {
            GameSpawnManager.Instance.DespawnProp(gameObject);
        }
    }

    public void FlyRecycleParent()
    {
        aniBase.FlyRecycleParent();
    }

    public void SetRoadPoint(List<Vector3> roadPoint)
    {
        aniBase.SetRoadPoint(roadPoint);
    }

    public void SetFlightState(bool flag)
    {
        aniBase.SetFlightState(flag);
    }
}
