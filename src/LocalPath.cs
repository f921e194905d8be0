/*
 * Finds the path's start points and picks the first usable one as the hero's spawn point.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalPath : MonoBehaviour
{
    /// <summary>
    /// 出生点集合【会存在多个出生点，但会存在未启动的出生点存在的情况】
    /// </summary>
    private List<Transform> StartPoints;
    public Transform FristStartPoint;//最先出生的点
    public Vector3 normalV3;

    public LocalPath()
    {
    }

    /// <summary>
    /// Expects all twelve ChildPath children to have a StartPoint child, since a missing one gives
    /// null and the loop reads its parent.
    /// </summary>
    public void Init()
    {
        StartPoints = new List<Transform>();
        StartPoints.Add(transform.Find("ChildPath01/StartPoint"));
        StartPoints.Add(transform.Find("ChildPath02/StartPoint"));
        StartPoints.Add(transform.Find("ChildPath03/StartPoint"));
        StartPoints.Add(transform.Find("ChildPath04/StartPoint"));
        StartPoints.Add(transform.Find("ChildPath05/StartPoint"));
        StartPoints.Add(transform.Find("ChildPath06/StartPoint"));
        StartPoints.Add(transform.Find("ChildPath07/StartPoint"));
        StartPoints.Add(transform.Find("ChildPath08/StartPoint"));
        StartPoints.Add(transform.Find("ChildPath09/StartPoint"));
        StartPoints.Add(transform.Find("ChildPath010/StartPoint"));
        StartPoints.Add(transform.Find("ChildPath011/StartPoint"));
        StartPoints.Add(transform.Find("ChildPath012/StartPoint"));

        // The first entry whose ChildPath parent is active wins, so with 01 inactive and 02 and 03
        // active, 02 is chosen; activeSelf ignores inactive ancestors, and if none qualify
        // FristStartPoint keeps its previous value.
        foreach (var startPoint in StartPoints)
        {
            if (startPoint.parent.gameObject.activeSelf)
            {
                FristStartPoint = startPoint;
                break;
            }
        }

    }
}
