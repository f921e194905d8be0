using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// One level's starting layout: entry 0 is the human player, the others are the AI cars. Positions
/// and euler angles are kept as "x|y|z" strings and parsed once.
/// </summary>
public class PlayerPosData
{
    public string level;
    public List<string> lstPos;
    public List<string> lstAngle;

    private List<Vector3> m_lstPos;
    private List<Vector3> m_lstAngle;

    public List<Vector3> GetPos()
    {
        if (m_lstPos == null)
            m_lstPos = Parse(lstPos);
        return m_lstPos;
    }

    public List<Vector3> GetAngle()
    {
        if (m_lstAngle == null)
            m_lstAngle = Parse(lstAngle);
        return m_lstAngle;
    }

    private static List<Vector3> Parse(List<string> _lst)
    {
        List<Vector3> ret = new List<Vector3>();
        foreach (string str in _lst)
        {
            string[] arry = str.Split('|');
            ret.Add(new Vector3(float.Parse(arry[0], CultureInfo.InvariantCulture), float.Parse(arry[1], CultureInfo.InvariantCulture), float.Parse(arry[2], CultureInfo.InvariantCulture)));
        }
        return ret;
    }
}
