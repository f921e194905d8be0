/*
 * Obstacle that gathers its collider objects from named child nodes under its first child and
 * switches them on or off as groups. InitCollider fills HeadCollider with the BaseCollider
 * components of head nodes, and NormalCollider with plain and car collider transforms.
 * SetColliderState and SetAllFalseColliderState then act on both lists, and both skip a list that
 * is still null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class ObstacleBase : ItemBase
{
    /// <summary>
    /// 碰撞节点名字
    /// </summary>
    private string ColliderName = "Collider";
    private string ColliderHead = "ColliderHead";
    private const string ColliderCar = "ColliderCar";

    /// <summary>
    /// 碰撞器列表
    /// </summary>
    List<BaseCollider> HeadCollider;
    List<Transform> NormalCollider;
    bool ColliderState;

    public override void Init()
    {
        base.Init();

    }

    protected override void UpdateState(float deltaTime, Vector3 pos, int state, int section)
    {
        base.UpdateState(deltaTime, pos, state, section);
    }


    /// <summary>
    /// Head colliders are activated just long enough to run Init on their BaseCollider with
    /// this.type, then left inactive; plain "Collider" children are left active.
    /// </summary>
    private void InitCollider()
    {
        ColliderState = false;

        NormalCollider = new List<Transform>();
        HeadCollider = new List<BaseCollider>();

        Transform root = transform.GetChild(0).Find(ColliderNode);

        if (root != null)
        {
            int count = transform.GetChild(0).Find(ColliderNode).childCount;
            

            for (int i = 0; i < count; i++)
            {
                if (root.GetChild(i).name.Equals(ColliderHead))
                {
                    Transform t = root.GetChild(i);
                    t.gameObject.SetActive(true);
                    BaseCollider bc = t.GetComponent<BaseCollider>();
                    bc.Init(this.type, 0, "0", 0);
                    t.gameObject.SetActive(false);
                    HeadCollider.Add(bc);
                }
            }
            for (int i = 0; i < count; i++)
            {
                if (root.GetChild(i).name.Equals(ColliderName))
                {
                    root.GetChild(i).gameObject.SetActive(true);
                    NormalCollider.Add(root.GetChild(i));
                }
            }
        }

        // Car colliders are active only when BaseData parses to a nonzero integer. BaseData "0"
        // leaves them inactive and out of NormalCollider, while "2" turns them on and adds them. A
        // non-numeric BaseData makes int.Parse throw.
        Transform car = transform.GetChild(0).Find(ColliderCar);
        if (car != null)
        {
            int lenCar = car.childCount;
            for (int i = 0; i < lenCar; ++i)
            {
                Transform carTransform = car.GetChild(i);
                if (carTransform.name.Equals(ColliderCar))
                {
                    BaseCollider bc = carTransform.GetComponent<BaseCollider>();
                    bc.gameObject.SetActive((int.Parse(this.BaseData) == 0) ? false : true);
                    if (bc.gameObject.activeSelf)
                    {
                        NormalCollider.Add(bc.transform);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Passes flag to each head collider while setting the normal collider objects active to the
    /// opposite value, !flag.
    /// </summary>
    private void SetColliderState(bool flag)
    {
        //碰撞器开启与否

        if ((null != HeadCollider) && (HeadCollider.Count > 0))
        {
            foreach (BaseCollider bc in HeadCollider)
            {
                bc.SetColliderState(flag);
            }
        }

        if ((null != NormalCollider) && (NormalCollider.Count > 0))
        {
            foreach (Transform tl in NormalCollider)
            {
                tl.gameObject.SetActive(!flag);
            }
        }
    }


    /// <summary>
    /// Unlike SetColliderState, the normal collider objects follow flag directly, the same value
    /// that is passed to the head colliders.
    /// </summary>
    protected void SetAllFalseColliderState(bool flag)
    {
        if ((null != HeadCollider) && (HeadCollider.Count > 0))
        {
            foreach (BaseCollider bc in HeadCollider)
            {
                bc.SetColliderState(flag);
            }
        }

        if ((null != NormalCollider) && (NormalCollider.Count > 0))
        {
            foreach (Transform tl in NormalCollider)
            {
                tl.gameObject.SetActive(flag);
            }
        }
    }
}
