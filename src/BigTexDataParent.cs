/*
 * Holds images, each with a scale string and named items whose positions are stored as
 * pipe-separated text such as "1.5|0|-2". BigTexItemData converts that text to and from a Vector3
 * using invariant culture, so the decimal separator is always '.'.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
public class BigTexDataParent
{
    public List<BigTexData> lstBigTexData;
}


public class BigTexData
{
    public string imageName;
    public string scale;
    public List<BigTexItemData> lstBigTexItemData;
}


public class BigTexItemData
{
    public string itemName;
    public string pos;

    List<float> m_lstPosValue;
    /// <summary>
    /// Parses pos on the first call and caches the floats for later calls. pos needs at least three
    /// parts, or the indexing below throws.
    /// </summary>
    public UnityEngine.Vector3 GetPos()
    {
        if(null == m_lstPosValue)
        {
            m_lstPosValue = new List<float>();
            string[] arry = pos.Split('|');
            for(int i=0; i < arry.Length; ++i)
            {
                m_lstPosValue.Add(float.Parse(arry[i], CultureInfo.InvariantCulture));
            }
        }

        return new UnityEngine.Vector3(m_lstPosValue[0],m_lstPosValue[1],m_lstPosValue[2]);
    }

    public void SetPos(UnityEngine.Vector3 _pos)
    {
        pos = _pos.x.ToString(CultureInfo.InvariantCulture) + "|" + _pos.y.ToString(CultureInfo.InvariantCulture) + "|" +  _pos.z.ToString(CultureInfo.InvariantCulture);
    }
}
