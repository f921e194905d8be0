using System.Collections.Generic;

/// <summary>
/// Root of the way point JSON file: its rows, in the order they are saved.
/// </summary>
public class WayPointIDManager
{
    public List<WayPointID> ManagerList = new List<WayPointID>();
}
