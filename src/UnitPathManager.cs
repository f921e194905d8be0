using System.Collections.Generic;

/// <summary>
/// Root of the unit path JSON file: its rows, in the order they are saved.
/// </summary>
public class UnitPathManager
{
    public List<UnitPath> ManagerList = new List<UnitPath>();
}
