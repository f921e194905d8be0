/*
 * Builds PointClass paths for this object from the way-point group configured under its BaseData
 * key, parsing each entry's point and action strings through PointBase.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

public class PointGroupBase : PointBase
{

    /// <summary>
    /// 获取仙点列表Group模式(随机选取)
    /// </summary>
    /// <returns></returns>
    public List<PointClass> GetPointList_Group()
    {
        // Returns one PointClass per configured entry, in config order, or null when BaseData has
        // no group.
        List<PointClass> lpc = new List<PointClass>();
        if (CfgCollectorManager.Instance.pWayPointIDGroupEditor.ContainsKey(this.BaseData))
        {
            WayPointIDGroupData wayPointIDGroupEditor = CfgCollectorManager.Instance.pWayPointIDGroupEditor[this.BaseData];
            foreach (WayPointIDData wayPointIDData in wayPointIDGroupEditor.Data)
            {
                PointClass spc = new PointClass();
                spc.ListV3 = StrToV3(wayPointIDData.Grammar);
                spc.ListAction = StrToAction(wayPointIDData.GrammarAction);
                spc.MarkPath = int.Parse(wayPointIDData.MarkPath);
                spc.MarkDegree = float.Parse(wayPointIDData.MarkDegree, CultureInfo.InvariantCulture);
                lpc.Add(spc);
            }

            return lpc;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 获取仙点列表Class模式（按照路线走）
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public List<Vector3> GetPointList_Class(Vector3 pos)
    {
        List<PointClass> lpc = new List<PointClass>();
        // Unlike GetPointList_Group, the key is read here without a ContainsKey check.
        WayPointIDGroupData wayPointIDGroupEditor = CfgCollectorManager.Instance.pWayPointIDGroupEditor[this.BaseData];
        foreach (WayPointIDData wayPointIDData in wayPointIDGroupEditor.Data)
        {
            PointClass spc = new PointClass();
            spc.ListV3 = StrToV3(wayPointIDData.Grammar);
            spc.ListAction = StrToAction(wayPointIDData.GrammarAction);
            spc.MarkPath = int.Parse(wayPointIDData.MarkPath);
            spc.MarkDegree = float.Parse(wayPointIDData.MarkDegree, CultureInfo.InvariantCulture);
            lpc.Add(spc);
        }

        // Picks the path whose first point is nearest pos, but only among paths closer than 100
        // units; if none qualifies, index 0 is kept. For example, distances 30 and 20 pick index
        // 1, while 120 and 150 still return path 0. Every path needs at least one point for
        // ListV3[0].
        int nearestIndex = 0;
        float nearestDis = 100;
        for (int i = 0; i < lpc.Count; i++)
        {
            float curDis = Vector3.Distance(lpc[i].ListV3[0], pos);
            if (Mathf.Abs(curDis) < nearestDis)
            {
                nearestIndex = i;
                nearestDis = curDis;
            }
        }
        // This is false only when the group has no entries, which gives null.
        if (lpc.Count > nearestIndex)
        {
            return lpc[nearestIndex].ListV3;
        }

        return null;
    }

}
