/*
 * Base trigger collider for props and obstacles. Init stores the prop type, integer data, string
 * data and section, and caches the transform three levels up as the owning root. Recycle and
 * SetCollider both act through that cached root, and subclasses override the virtual hooks.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseCollider : MonoBehaviour {

    protected PropType type;
    protected int TypeData;
    protected string BaseData;
    protected Transform goTf_PParent;
    protected List<Vector3> positon_list;
    protected int PropSection;

    public virtual void Init(PropType _pType, int _data = 0, string _baseData = "0",int _propSection =0)
    {
        type = _pType;
        TypeData = _data;
        BaseData = _baseData;
        // The collider must sit exactly three levels below that root; with fewer ancestors this
        // line throws a NullReferenceException.
        goTf_PParent = transform.parent.parent.parent; //父物体路点或者动态道具
        PropSection = _propSection;
    }

    public virtual void SetColliderState( bool flag)
    {

    }

    public virtual void SetColliderDamage(int value)
    {

    }

    public virtual void SetTypeData(int typeData)
    {
        TypeData = typeData;
    }

    public virtual void ParentDamage(float damage)
    {

    }

    /// <summary>
    /// The default contributes no explosion energy; subclasses may override it.
    /// </summary>
    public virtual float ExplosionEnergy()
    {
        return 0;
    }

    /// <summary>
    /// Delegates straight to Recycle, so subclasses can change recycling in one place.
    /// </summary>
    public virtual void RecycleParent()
    {
        Recycle();
    }

    protected virtual void Recycle()
    {
        // Recycling is handed to the ItemBase on the cached root, so the root must carry that
        // component.
        if (goTf_PParent != null)
        {
            ItemBase itemBase = goTf_PParent.GetComponent<ItemBase>();
            itemBase.RecycleParent();
        }
    }

    protected virtual void SetCollider(bool flag)
    {
        // Looks for a child named "Collider" under the root's first child and toggles it only if
        // it exists.
        if (goTf_PParent.GetChild(0).Find("Collider") != null)
        {
            goTf_PParent.GetChild(0).Find("Collider").gameObject.SetActive(flag);
        }
    }
}
