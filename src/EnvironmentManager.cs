using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scenery of the older framework's stages (background prefabs); a stage adds its scenery and
/// the transitions release it.
/// </summary>
public class EnvironmentManager
{
    private static EnvironmentManager mInstance = null;

    public static EnvironmentManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new EnvironmentManager();
            }
            return mInstance;
        }
    }

    private List<GameObject> mEnvironments = new List<GameObject>();

    /// <summary>
    /// Puts the scenery prefab at resPath into the scene at pos.
    /// </summary>
    public GameObject CreateEnvironment(string resPath, Vector3 pos)
    {
        GameObject obj = Object.Instantiate(Resources.Load(resPath)) as GameObject;
        obj.transform.position = pos;
        mEnvironments.Add(obj);
        return obj;
    }

    public void ReleaseEnvironment()
    {
        foreach (GameObject obj in mEnvironments)
        {
            if (obj != null)
            {
                Object.Destroy(obj);
            }
        }
        mEnvironments.Clear();
    }
}
