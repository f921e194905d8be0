using System.Collections.Generic;

/// <summary>
/// Root of the level JSON file: its rows, in the order they are saved.
/// </summary>
public class LevelIDManager
{
    public List<LevelID> ManagerList = new List<LevelID>();
}
