/*
 * Obstacle collider that keeps a hit value, 1 by default, which SetColliderDamage replaces only
 * with non-zero values. Toggling the collider state activates or deactivates this whole
 * GameObject.
 */
using UnityEngine;

public class ObstacleBaseCollider : BaseCollider {

    public int ObHitValue = 1;


    public override void Init(PropType pType, int data = 0, string dataBase = "0",int _propSection = 0)
    {
        // Only the type is forwarded, so the base stores its defaults 0, "0" and 0 instead of the
        // passed data.
        base.Init(pType);
    }

    public override void SetColliderState(bool flag)
    {
        base.SetColliderState(flag);
        this.transform.gameObject.SetActive(flag);
    }

    public override void SetColliderDamage(int value)
    {
        base.SetColliderDamage(value);
        // Zero keeps the earlier value; for example, SetColliderDamage(3) and then
        // SetColliderDamage(0) leaves 3.
        if(value!=0)
        {
            ObHitValue = value;
        }
    }

    void OnTriggerEnter(Collider other)
    {

    }

    public override void RecycleParent()
    {
        base.RecycleParent();
    }
}
