/*
 * Sets up a road segment. Init disables the StartPoint trigger collider when the editor road mode
 * is All and enables it otherwise. Then, for lit road variants, it copies baked lightmap index and
 * scale-offset onto the mesh renderers under the first child of the Road node. The lightmap data
 * comes from m_dicLightMapData, keyed by that child's name, and each offset is stored as a
 * '|'-separated string that StringToVector4 parses.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

public class RoadBase : BaseBase
{
    const string RoadParent = "Road";
    const string WaterName = "Water";

    const string EffectNight = "Effect/EffectNight";
    const string EffectSunSet = "Effect/EffectSunSet";
    const string EffectDay = "Effect/EffectDay";

    const string SubWayGround1 = "SubWay/SubWayGround1";

    const string StartPoint = "Point/StartPoint";
    List<Transform> RoadEffectRoot;

    Transform RoadTF;
    Transform WaterRoot;
    Transform[] Waters;
    Renderer[] WaterRenderers;
    Material WaterMat;

    /// <summary>
    /// Read by Init whenever LightID is not RoadNormal or one of the C or D variants.
    /// </summary>
    Dictionary<string, SEHLightMapParent> m_dicLightMapData;//光照贴图数据

    public LightMapID LightID = LightMapID.RoadNormal;


    int curInit = -1;

    public virtual void Init(int style = 0)
    {
        //烘该逻辑不影响编辑
        if (SectionData.Instance.Get_EditorRoadMode() == EditorRoadMode.All)
        {
            // Find's result isn't checked, so a prefab without a Point/StartPoint child throws
            // here and on the matching line below.
            BoxCollider startCollider = transform.Find(StartPoint).GetComponent<BoxCollider>();
            if (startCollider != null)
            {
                startCollider.enabled = false;
            }
        }
        else
        {
            BoxCollider startCollider = transform.Find(StartPoint).GetComponent<BoxCollider>();
            if (startCollider != null)
            {
                startCollider.enabled = true;
            }
        }

        // RoadNormal keeps its current lightmap settings; only the collider toggle above applies
        // to it.
        if (LightID == LightMapID.RoadNormal)
        {
            return;
        }
        //添加光照贴图逻辑
        Transform Road = transform.FindChild(RoadParent);

        Transform firstRoad = Road.GetChild(0);
        Transform litRoad = Road.FindChild(firstRoad.name);
        // The lightmap index is the enum value plus style, so a LightID of value 4 with style 2
        // uses index 6. For B_0 and RoadMain, style is dropped further down.
        int idx = (int)LightID + style;
        // The range checks compare the enum's underlying values, so reordering LightMapID changes
        // which ids skip lightmapping.
        if (LightID >= LightMapID.RoadC_0 && LightID <= LightMapID.RoadC_2)
        {
            return;
        }

        if (LightID >= LightMapID.RoadD_0 && LightID <= LightMapID.RoadD_2)
        {
            return;
        }
        else if (LightID == LightMapID.RoadB_0)
        {
            idx = (int)LightID;
        }
        else if (LightID == LightMapID.RoadMain)
        {
            idx = (int)LightID;
        }

        if (!string.IsNullOrEmpty(firstRoad.name))
        {
            // The dictionary indexer throws KeyNotFoundException when firstRoad's name has no entry, so
            // every lit road must be registered.
            SEHLightMapParent lmp = m_dicLightMapData[firstRoad.name];
            if (lmp != null)
            {
                // Only direct children are visited, and renderers without an entry in the data
                // keep their settings.
                for (int i = 0; i < litRoad.childCount; ++i)
                {
                    MeshRenderer meshRenderer = litRoad.GetChild(i).GetComponent<MeshRenderer>();

                    if (meshRenderer != null)
                    {
                        if (lmp.GetLightMapData().ContainsKey(meshRenderer.name))
                        {
                            SEHLightMapData tempData = lmp.GetLightMapData()[meshRenderer.name];
                            meshRenderer.lightmapIndex = idx;
                            meshRenderer.lightmapScaleOffset = StringToVector4(tempData.lightMapOffset);
                        }
                    }
                }
            }
        }
    }


    void SubWayGroundControl(bool flag)
    {
        // When the SubWayGround1 child is missing, this does nothing.
        Transform g = transform.FindChild(SubWayGround1);

        if (g != null)
        {
            g.gameObject.SetActive(flag);
        }
    }

    /// <summary>
    /// Expects four floats separated by '|', e.g. "0.5|0.5|0|0.25" gives (0.5, 0.5, 0, 0.25); fewer
    /// parts throw.
    /// </summary>
    Vector4 StringToVector4(string _pos)
    {
        string[] p = _pos.Split('|');

        // InvariantCulture makes '.' the decimal separator whatever the device locale is.
        return new Vector4(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture), float.Parse(p[2], CultureInfo.InvariantCulture), float.Parse(p[3], CultureInfo.InvariantCulture));
    }
}
