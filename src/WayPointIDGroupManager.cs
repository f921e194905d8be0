using System.Collections.Generic;

/// <summary>
/// Root of the way point group JSON file: its rows, in the order they are saved.
/// </summary>
public class WayPointIDGroupManager
{
    public List<WayPointIDGroup> ManagerList = new List<WayPointIDGroup>();
}
