using System.Collections.Generic;

/// <summary>
/// Root of the road JSON file: its rows, in the order they are saved.
/// </summary>
public class RoadIDManager
{
    public List<RoadID> ManagerList = new List<RoadID>();
}
