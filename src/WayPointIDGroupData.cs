using System.Collections.Generic;

/// <summary>
/// A group of way paths.
/// </summary>
public class WayPointIDGroupData
{
    public string GroupDes;
    public List<WayPointIDData> Data = new List<WayPointIDData>();
}
