/*
 * A lazily created singleton that loads textures. When SystemCaller's LanguageSwitch returns 1,
 * the path and asset name are joined and loaded from Resources, which returns null when nothing
 * matches. Otherwise the asset name alone is loaded through AssetBundleLoad and then fetched from
 * it.
 */
using UnityEngine;

public class ResourcesManage
{
    private static ResourcesManage m_instance = null;
    public static ResourcesManage Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new ResourcesManage();
            }
            return m_instance;
        }
    }

    public Texture2D LoadTexture(string _path, string _assName)
    {
        Texture2D tex2D = null;
        if (SingletonNoMono<SystemCaller>.Instance.LanguageSwitch() == 1)
        {
            tex2D = Resources.Load<Texture2D>(_path + _assName);
        }
        else
        {
            AssetBundleLoad.Instance.LoadTexture2D(_assName);
            tex2D = AssetBundleLoad.Instance.GetTexture2D(_assName);
        }
        return tex2D;
    }

}
