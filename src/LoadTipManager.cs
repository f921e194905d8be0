using System.Collections.Generic;

/// <summary>
/// Root of the loading tip JSON file: its rows, in the order they are saved.
/// </summary>
public class LoadTipManager
{
    public List<LoadTipID> ManagerList = new List<LoadTipID>();
}
