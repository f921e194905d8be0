using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A group of units placed together: its name, the group anchor "p^r^s" (GroupMatrix) and its
/// units, placed relative to the anchor.
/// </summary>
public class UnitInfoDataGroup
{
    public string GroupName, GroupMatrix;
    public List<UnitInfoData> Data = new List<UnitInfoData>();

    private Vector3 mPosition, mRotation, mScale = Vector3.one;

    public void Init()
    {
        Vector3[] v = UnitInfoData.ParseMatrix(GroupMatrix);
        mPosition = v[0];
        mRotation = v[1];
        mScale = v[2];
    }

    public Vector3 GetPosition() { return mPosition; }
    public Vector3 GetRotation() { return mRotation; }
    public Vector3 GetScale() { return mScale; }
}
