using UnityEngine;
using System.Globalization;

/// <summary>
/// One unit of a layout: its id (CID), base data and placement "px*py*pz^rx*ry*rz^sx*sy*sz";
/// Init parses the placement for the Get* calls.
/// </summary>
public class UnitInfoData
{
    public string CID, BaseData, DMatrix;

    private Vector3 mPosition, mRotation, mScale = Vector3.one;

    public void Init()
    {
        Vector3[] v = ParseMatrix(DMatrix);
        mPosition = v[0];
        mRotation = v[1];
        mScale = v[2];
    }

    public Vector3 GetPosition() { return mPosition; }
    public Vector3 GetRotation() { return mRotation; }
    public Vector3 GetScale() { return mScale; }

    /// <summary>
    /// Position, rotation and scale of a "x*y*z^x*y*z^x*y*z" text; a missing part keeps zero (one
    /// for the scale).
    /// </summary>
    public static Vector3[] ParseMatrix(string matrix)
    {
        Vector3[] result = new Vector3[] { Vector3.zero, Vector3.zero, Vector3.one };
        string[] parts = matrix.Split('^');
        for (int i = 0; i < parts.Length && i < 3; i++)
        {
            string[] xyz = parts[i].Split('*');
            if (xyz.Length == 3)
            {
                result[i] = new Vector3(float.Parse(xyz[0], CultureInfo.InvariantCulture), float.Parse(xyz[1], CultureInfo.InvariantCulture), float.Parse(xyz[2], CultureInfo.InvariantCulture));
            }
        }
        return result;
    }
}
