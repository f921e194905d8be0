using System.IO;
using UnityEngine;

/// <summary>
/// Loads resources by path and hands them out wrapped in ResObject handles.
/// </summary>
public static class ObjectLoader
{
    /// <summary>
    /// Loads a prefab; with instantiate the handle also holds its own instance of it.
    /// Answers null when nothing is at the path.
    /// </summary>
    public static ResGameObject LoadGameObject(string path, bool instantiate)
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        if (prefab == null)
        {
            Debug.LogError("ObjectLoader: no prefab at " + path);
            return null;
        }
        ResGameObject res = new ResGameObject();
        res.pPrefab = prefab;
        if (instantiate)
            res.pGameObject = Object.Instantiate(prefab);
        return res;
    }

    /// <summary>
    /// Loads a text table; the path may carry its file extension.
    /// </summary>
    public static ResTextAsset LoadTextAsset(string path)
    {
        string resPath = Path.ChangeExtension(path, null);
        TextAsset text = Resources.Load<TextAsset>(resPath);
        if (text == null)
            return null;
        ResTextAsset res = new ResTextAsset();
        res.pText = text;
        return res;
    }

    public static Sprite GetSpriteBySpriteHolder(string path)
    {
        return Resources.Load<Sprite>(path);
    }
}
