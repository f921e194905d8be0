/*
 * Keeps one lazily created instance that opens the "texture" bundle on the first texture request
 * and caches each loaded texture by name. LoadTexture2D must run for a name before GetTexture2D,
 * which indexes the dictionary directly and throws for a name that was never loaded.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads the pictures' textures from the texture asset bundle in StreamingAssets and keeps them by name.
/// </summary>
public class AssetBundleLoad
{
    private static AssetBundleLoad m_instance = null;
    public static AssetBundleLoad Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new AssetBundleLoad();
            }
            return m_instance;
        }
    }

    private AssetBundle m_assetBundle;
    private Dictionary<string, Texture2D> m_dicTexture = new Dictionary<string, Texture2D>();

    //加载图片，已加载的不再加载
    public void LoadTexture2D(string _name)
    {
        // A name that is already cached returns early, so repeated calls neither reload the
        // texture nor hit the duplicate-key exception of Add.
        if (m_dicTexture.ContainsKey(_name))
        {
            return;
        }
        if (m_assetBundle == null)
        {
            m_assetBundle = AssetBundle.LoadFromFile(Path.Combine(Application.streamingAssetsPath, "texture"));
        }
        m_dicTexture.Add(_name, m_assetBundle.LoadAsset<Texture2D>(_name));
    }

    public Texture2D GetTexture2D(string _name)
    {
        return m_dicTexture[_name];
    }
}
