/*
 * Describes one placed item (its id, prefab, transform, per-index offsets, skin and type) and can
 * copy another item into itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemContentStru
{
	public int id;

	public string prefabName;

	public Vector3 pos;

	public Quaternion rotate;

	public Vector3 scale;

	public List<OffsetUnit> offsetInfo;

	public string otherInfo;

	public string skinId;

	public ESECTION_DATA_TYPE mType;

	public void Clone(ItemContentStru ics)
	{
		this.id = ics.id;
		this.prefabName = ics.prefabName;
		this.pos = ics.pos;
		this.rotate = ics.rotate;
		this.scale = ics.scale;
		// The other fields are assigned across, but offsets are appended to this item's existing
		// list. That list must not be null when ics has offsets, and both items then share the
		// same OffsetUnit objects.
		if (ics.offsetInfo != null)
		{
			this.offsetInfo.AddRange(ics.offsetInfo.ToArray());
		}
		this.otherInfo = ics.otherInfo;
		this.skinId = ics.skinId;
		this.mType = ics.mType;
	}
}
