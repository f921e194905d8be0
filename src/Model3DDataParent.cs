/*
 * Describes 3D models by name, each with a scale, an orthographic size string and named parts;
 * each part carries color and position as pipe-separated text. The Get methods parse that text
 * once with invariant culture and cache the result, while the Set methods write values back in the
 * same format. GetModel3DDataItem indexes the parts by name for lookup.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
public class Model3DDataParent
{
    public List<Model3DData> lstModel3DData;
}


public class Model3DData
{
    public string name;
    public string scale;
    public List<Model3DDataItem> lstModel3DDataItem;
    public string orthographicSize;

    List<float> m_lstScaleValue;
    public UnityEngine.Vector3 GetScale()
    {
        if (null == m_lstScaleValue)
        {
            m_lstScaleValue = new List<float>();
            string[] arry = scale.Split('|');
            for (int i = 0; i < arry.Length; ++i)
            {
                m_lstScaleValue.Add(float.Parse(arry[i], CultureInfo.InvariantCulture));
            }
        }

        // scale must have at least three parts, as in "2|2|2"; any extra parts are parsed but
        // ignored.
        return new UnityEngine.Vector3(m_lstScaleValue[0], m_lstScaleValue[1], m_lstScaleValue[2]);
    }

    public void SetScale(UnityEngine.Vector3 _pos)
    {
        scale = _pos.x.ToString(CultureInfo.InvariantCulture) + "|" + _pos.y.ToString(CultureInfo.InvariantCulture) + "|" + _pos.z.ToString(CultureInfo.InvariantCulture);
    }

    Dictionary <string, Model3DDataItem> m_dicModel3DDataItem;
    public Dictionary <string, Model3DDataItem>  GetModel3DDataItem()
    {
        // Built on the first call from lstModel3DDataItem and returned as the same instance
        // afterwards. Add throws if two parts share a name, and a null list throws when Count is
        // read.
        if (null == m_dicModel3DDataItem)
        {
            m_dicModel3DDataItem = new Dictionary<string, Model3DDataItem>();
            for (int i = 0; i < lstModel3DDataItem.Count; ++i)
            {
                m_dicModel3DDataItem.Add(lstModel3DDataItem[i].name, lstModel3DDataItem[i]);
            }
        }

        return m_dicModel3DDataItem;
    }
}


public class Model3DDataItem
{
    public string name;
    public string strColor;
    public string pos;

    // 当前颜色
    public string nowColor = "0.588|0.588|0.588|1";
    List<float> m_lstColorValue;
    public UnityEngine.Color GetColor()
    {
        if (null == m_lstColorValue)
        {
            m_lstColorValue = new List<float>();
            string[] arry = strColor.Split('|');
            for (int i = 0; i < arry.Length; ++i)
            {
                m_lstColorValue.Add(float.Parse(arry[i], CultureInfo.InvariantCulture));
            }
        }

        // Only the first three parsed values are used, so alpha is always 1, even though SetColor
        // writes four values, as in "1|0|0|0.5".
        return new UnityEngine.Color(m_lstColorValue[0], m_lstColorValue[1], m_lstColorValue[2],1);
    }

    public void SetColor(UnityEngine.Color _color)
    {
        strColor = _color.r.ToString(CultureInfo.InvariantCulture) + "|" + _color.g.ToString(CultureInfo.InvariantCulture) + "|" + _color.b.ToString(CultureInfo.InvariantCulture) + "|" + _color.a.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Writes nowColor in the same four-part form as its default, leaving strColor untouched.
    /// </summary>
    public void SetNowColor(UnityEngine.Color _color)
    {
        nowColor = _color.r.ToString(CultureInfo.InvariantCulture) + "|" + _color.g.ToString(CultureInfo.InvariantCulture) + "|" + _color.b.ToString(CultureInfo.InvariantCulture) + "|" + _color.a.ToString(CultureInfo.InvariantCulture);
    }

    List<float> m_lstPosValue;
    public UnityEngine.Vector3 GetPos()
    {
        if (null == m_lstPosValue)
        {
            m_lstPosValue = new List<float>();
            string[] arry = pos.Split('|');
            for (int i = 0; i < arry.Length; ++i)
            {
                m_lstPosValue.Add(float.Parse(arry[i], CultureInfo.InvariantCulture));
            }
        }

        // Same parsing and caching as GetScale, applied to pos.
        return new UnityEngine.Vector3(m_lstPosValue[0], m_lstPosValue[1], m_lstPosValue[2]);
    }

    public void SetPos(UnityEngine.Vector3 _pos)
    {
        pos = _pos.x.ToString(CultureInfo.InvariantCulture) + "|" + _pos.y.ToString(CultureInfo.InvariantCulture) + "|" + _pos.z.ToString(CultureInfo.InvariantCulture);
    }
}
