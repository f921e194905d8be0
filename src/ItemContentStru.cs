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

	/// <summary>
	/// Copies fields from ics into this object. Vector3 and Quaternion are structs and are copied
	/// by value. offsetInfo becomes a new list of ics's offsets; the OffsetUnit objects in it are
	/// shared with ics, so changing one changes both.
	/// </summary>
	public void Clone(ItemContentStru ics)
	{
		this.id = ics.id;
		this.prefabName = ics.prefabName;
		this.pos = ics.pos;
		this.rotate = ics.rotate;
		this.scale = ics.scale;
		if (ics.offsetInfo != null)
		{
			this.offsetInfo = new List<OffsetUnit>(ics.offsetInfo);
		}
		this.otherInfo = ics.otherInfo;
		this.skinId = ics.skinId;
		this.mType = ics.mType;
	}
}
