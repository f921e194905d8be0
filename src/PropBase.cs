/*
 * Prop that collects its collider nodes at Init, starting with the head collider node off. On each
 * state update within HitAwayDis, it swaps between normal and head colliders as the invincible bit
 * of state changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class PropBase : ItemBase
{
    public override void Init()
    {
        base.Init();

        List<Transform> lt = new List<Transform>();

        AddTransform(ref lt, ColliderNode);
        AddTransform(ref lt, ColliderHeadNode);
        AddTransform(ref lt, ColliderPoleNode);
        AddTransform(ref lt, ColliderReversePoleNode);
        AddTransform(ref lt, ColliderThirdStatePoleNode);

        InitBaseCollider(lt, this.type, typeData);
        SetColliderTransform(ColliderHeadNode, false);
    }

    protected override void UpdateState(float deltaTime, Vector3 pos, int state, int section)
    {
        base.UpdateState(deltaTime, pos, state, section);

        aniBase.UpdateBehaviour(deltaTime, pos, state, section);



        // HitAwayState records the current swap, so colliders are toggled only when the bit
        // changes rather than on every update; outside HitAwayDis nothing changes.
        if (HitAwayInvincible && (V3DISTANCE < HitAwayDis))
        {
            // state is a bit mask; this tests the bit at position (int)RoleSkills.Invincible.
            if (((state >> (int)RoleSkills.Invincible) & 1) == 1)
            {
                if (!HitAwayState)
                {
                    HitAwayState = true;
                    SetColliderTransform(ColliderNode, false);
                    SetColliderTransform(ColliderHeadNode, true);
                }
            }
            else
            {
                if (HitAwayState)
                {
                    HitAwayState = false;
                    SetColliderTransform(ColliderNode, true);
                    SetColliderTransform(ColliderHeadNode, false);
                }
            }
        }
    }
}
