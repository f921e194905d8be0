/*
 * Holds inspector-editable settings for parabola item placement, including count, gravity, line
 * length, rotation and alignment mode.
 */
using UnityEngine;

public class ItemParabolaWaypoint : MonoBehaviour
{
	public int mSpawnCount = 6; // mSpawnItemPosList.Count
	public float mfDistance = 10f;
	public float mfGravity = 28f;
	public float mLinearAlignLength = 20;
	public float mRotateAngle = 1;
	public ItemSpawnerHelper.AlignMode alignMode = ItemSpawnerHelper.AlignMode.HalfCircle;
}
