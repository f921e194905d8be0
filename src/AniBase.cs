/*
 * Shared base for animated level objects: virtual hooks that subclasses override, plus helpers for
 * ground alignment and a transparency blink. GroudLogic raycasts down on the ground layer, tilts
 * the object onto the nearest surface and raises InGravity when the object is too high above it.
 * InTriggerRenderer and OutTriggerRenderer toggle a material alpha and use a private state so the
 * value is set only when it changes. Init must run first to set that state.
 */
using UnityEngine;
using System.Collections.Generic;
using EngineCore;

public enum DamageType
{
    Normal = 0,
    BlackHole = 1
}

public class AniBase : MonoBehaviour
{
    protected const string EffectPath = "EffectAnimation";

    protected const int RoadMostLeftNameID = -2;
    protected const int RoadMidLeftNameID = -1;
    protected const int RoadMidNameID = 0;
    protected const int RoadMideRightNameID = 1;
    protected const int RoadMostRightNameID = 2;

    protected const int RoadInitNameID = -100;
    protected const float mRoadInterval = 2.0f;
    /// <summary>
    /// Nine slot indices from 0 to 8, with ItSelf in the middle at 4 and four on each side.
    /// </summary>
    protected const int LeftSelf4 = 0;
    protected const int LeftSelf3 = 1;
    protected const int LeftSelf2 = 2;
    protected const int LeftSelf1 = 3;
    protected const int ItSelf = 4;
    protected const int RightSelf1 = 5;
    protected const int RightSelf2 = 6;
    protected const int RightSelf3 = 7;
    protected const int RightSelf4 = 8;

    protected float GravitySpeed = 20f;

    /// <summary>
    /// Returned by GetFixedTime; it is static, so every instance shares it.
    /// </summary>
    protected static float FIXDEATTIME = 0.01f;

    protected Transform effectTf;

    private const float GravityDis = 1.2f;
    /// <summary>
    /// Starting nearest distance; it is larger than the 20-unit ray, so any hit counts as nearer.
    /// </summary>
    private const float RaycastNearDic = 50f;
    /// <summary>
    /// The ray origin is lifted 0.2 above the position so that a surface at the object's feet is
    /// still hit.
    /// </summary>
    private Vector3 RaycastOff = new Vector3(0f, 0.2f, 0f);

    private const float RAY_GROUND_DIC = 20f;

    protected Vector3 targetOffV3;
    protected float mWithTargetDis;
    protected int mDetermineRoadNum;
    protected PropType Type;

    public bool UseSpeedCoefficient;

    public bool UseBlinking;
    public MeshRenderer BlinkingRenderer;
    protected string NameID;
    protected bool InGravity;
    private RaycastHit[] hits;

    /// <summary>
    /// The default value is InBlinking (0). Init sets OutBlinking, and until then InTriggerRenderer
    /// does nothing.
    /// </summary>
    private BlinkingState mBlinkingState;

    private enum BlinkingState
    {
        InBlinking = 0,
        OutBlinking = 1,
    }

    public virtual void Init()
    {
        mBlinkingState = BlinkingState.OutBlinking;
    }

    public float GetFixedTime()
    {
        return FIXDEATTIME;
    }

    public virtual void ResetBaseData(int baseData)
    {

    }

    public virtual void StartAni()
    {

    }

    public virtual void Damage(float damage, DamageType type = DamageType.Normal)
    {

    }

    public virtual void SetRoadPoint(List<Vector3> _roadPoint)
    {

    }

    public virtual void SetFlightState(bool flag)
    {

    }

    public virtual void UpdateBehaviour(float deltaTime, Vector3 pos, int state, int section)
    {

    }

    public virtual void FlyRecycleParent()
    {

    }

    protected void GroudLogic(float _heightOffset = 0)
    {
        float nearestDis = RaycastNearDic;
        RaycastHit nearestHit;
        nearestHit = new RaycastHit();
        // The direction is rotated by the object's rotation, so this casts along its local down.
        // The layer index is turned into a bitmask with 1 << Layer.
        hits = PhysicsAllCheck(RaycastOff, Vector3.down, RAY_GROUND_DIC, PELLEVIKLayerDefine.Layer_Ground_Index);
        foreach (RaycastHit hit in hits)
        {
            if (hit.distance < nearestDis)
            {
                nearestDis = hit.distance;
                nearestHit = hit;
            }
        }
        if (nearestHit.transform != null)
        {
            // Crossing forward with the normal gives a sideways axis. Crossing the normal with
            // that axis gives forward flattened onto the surface, so the object keeps its heading
            // while its up matches the normal.
            Vector3 vector = Vector3.Cross(transform.rotation * Vector3.forward, nearestHit.normal);
            Vector3 vector2 = Vector3.Cross(nearestHit.normal, vector);
            transform.rotation = Quaternion.LookRotation(vector2, nearestHit.normal);

            // Example: a hit 1.5 below with no offset exceeds 1.2, so InGravity turns on; nothing
            // here turns it off.
            if (nearestHit.distance > GravityDis+ _heightOffset)
            {
                InGravity = true;
            }
        }
    }

    protected bool PhysicsCheck(Vector3 offset, Vector3 dir, out RaycastHit hit, float distance, int Layer)
    {
        return Physics.Raycast(transform.position + offset, transform.rotation * dir, out hit, distance, 1 << Layer);
    }

    protected RaycastHit[] PhysicsAllCheck(Vector3 offset, Vector3 dir, float distance, int Layer)
    {
        return Physics.RaycastAll(transform.position + offset, transform.rotation * dir, distance, 1 << Layer);
    }

    public void InTriggerRenderer()
    {
        if (UseBlinking && BlinkingRenderer != null && mBlinkingState != BlinkingState.InBlinking)
        {
            mBlinkingState = BlinkingState.InBlinking;
            // Renderer.material gives this renderer its own material instance in Unity, so only
            // this object's alpha changes.
            BlinkingRenderer.material.SetFloat("_Alpha", 0.2f);
        }
    }

    public void OutTriggerRenderer()
    {
        if (UseBlinking && BlinkingRenderer != null && mBlinkingState != BlinkingState.OutBlinking)
        {
            mBlinkingState = BlinkingState.OutBlinking;
            BlinkingRenderer.material.SetFloat("_Alpha", 1f);
        }
    }
}
