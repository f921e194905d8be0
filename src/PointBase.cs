/*
 * Turns way-point strings into world positions and integer action codes for point-driven props;
 * PointClass holds one parsed path with its marks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;


public class PointClass
{
    public List<Vector3> ListV3;
    public List<int> ListAction;
    public int MarkPath;
    public float MarkDegree;
}

public class PointBase : PropBase
{
    /// <summary>
    /// 字符串变V3
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    protected List<Vector3> StrToV3(string str)
    {
        // Points are split on '|' and coordinates on '*', parsed culture-invariant, then rotated
        // by the object's rotation and offset by its position. For example, "1*0*2|3*0*4" on an
        // unrotated object at (10,0,0) gives (11,0,2) and (13,0,4).
        List<Vector3> pointList = new List<Vector3>();

        Quaternion rot = Quaternion.Euler(transform.eulerAngles);

        string[] pointTexts = str.Split('|');

        for (int i = 0; i < pointTexts.Length; i++)
        {
            string[] coords = pointTexts[i].Split('*');
            pointList.Add(rot * new Vector3(float.Parse(coords[0], CultureInfo.InvariantCulture), float.Parse(coords[1], CultureInfo.InvariantCulture), float.Parse(coords[2], CultureInfo.InvariantCulture)) + transform.position);
        }

        return pointList;
    }

    /// <summary>
    /// 行为字符串变List
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    protected List<int> StrToAction(string str)
    {
        // A null string gives an empty list; "1|2|5" gives [1, 2, 5].
        List<int> ListAction = new List<int>();

        if (null != str)
        {
            string[] actionCodes = str.Split('|');
            for (int i = 0; i < actionCodes.Length; i++)
            {
                ListAction.Add(int.Parse(actionCodes[i]));
            }
        }

        return ListAction;
    }

}
