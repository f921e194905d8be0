/*
 * Plain data holder for a background entry's name, resource path, fog flag and fog colour.
 * fogColor is public and is also exposed through pfogColor.
 */
using UnityEngine;


public class EnvironmentBackgroundCfgUnit
{
    protected string name;
    protected string resPath;
    protected bool useFog;
    public Color fogColor;

    public string pName
    {
        get { return name; }
        set { name = value; }
    }

    public string pResPath
    {
        get { return resPath; }
        set { resPath = value; }
    }

    public bool pUseFog
    {
        get { return useFog; }
        set { useFog = value; }
    }

    public Color pfogColor
    {
        get { return fogColor; }
        set { fogColor = value; }
    }
}
