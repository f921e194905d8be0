/*
 * Pairs an index with a Vector3 offset, as stored in ItemContentStru.offsetInfo.
 */
using UnityEngine;

public class OffsetUnit
{
	public int index;

	public Vector3 offset;
}
