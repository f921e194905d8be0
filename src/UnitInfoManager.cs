using System.Collections.Generic;

/// <summary>
/// Root of the unit-road JSON file: its rows, in the order they are saved.
/// </summary>
public class UnitInfoManager
{
    public List<UnitInfo> ManagerList = new List<UnitInfo>();
}
