using System.Collections.Generic;

/// <summary>
/// Root of the reborn point JSON file: its rows, in the order they are saved.
/// </summary>
public class RebornIDManager
{
    public List<RebornID> ManagerList = new List<RebornID>();
}
