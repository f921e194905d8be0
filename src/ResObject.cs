using UnityEngine;

/// <summary>
/// A handle on a loaded resource; Destroy lets go of it.
/// </summary>
public class ResObject
{
    public virtual void Destroy()
    {
    }
}

/// <summary>
/// A loaded prefab and, when one was asked for, the loader's own instance of it.
/// </summary>
public class ResGameObject : ResObject
{
    public GameObject pPrefab { get; set; }

    public GameObject pGameObject { get; set; }

    /// <summary>
    /// Lets go of the loader's own instance; the prefab stays.
    /// </summary>
    public void ReleaseGameObject()
    {
        if (pGameObject != null)
            Object.Destroy(pGameObject);
        pGameObject = null;
    }

    public override void Destroy()
    {
        ReleaseGameObject();
        pPrefab = null;
        base.Destroy();
    }
}

/// <summary>
/// A loaded text table.
/// </summary>
public class ResTextAsset : ResObject
{
    public TextAsset pText { get; set; }

    public override void Destroy()
    {
        pText = null;
        base.Destroy();
    }
}
