using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out item (coin) positions.
/// </summary>
public static class ItemSpawnerHelper
{
    public enum AlignMode
    {
        HalfCircle,
    }

    /// <summary>
    /// HalfCircle: count positions on the arc of a throw that peaks at height under gravity and
    /// lands linearAlignLength ahead on z, sampled at even times from startIndex on; the arc is
    /// turned rotateAngle degrees about y and starts at origin + offset.
    /// </summary>
    public static List<Vector3> GenerateGoldPositions(AlignMode mode, Vector3 origin, int count, float linearAlignLength,
        float rotateAngle, float height, float gravity, Vector3 offset, int startIndex)
    {
        List<Vector3> list = new List<Vector3>();
        float v0 = Mathf.Sqrt(2f * gravity * height);
        float flyTime = 2f * v0 / gravity;
        Quaternion rot = Quaternion.AngleAxis(rotateAngle, Vector3.up);
        for (int i = startIndex; i < count; i++)
        {
            float f = count > 1 ? (float)i / (count - 1) : 0f;
            float t = f * flyTime;
            Vector3 p = new Vector3(0f, v0 * t - 0.5f * gravity * t * t, f * linearAlignLength);
            list.Add(origin + offset + rot * p);
        }
        return list;
    }
}
