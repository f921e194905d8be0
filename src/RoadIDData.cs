using System.Collections.Generic;

/// <summary>
/// A road entry of a level: its unit-road list (DList), mode, task, group and chain.
/// </summary>
public class RoadIDData
{
    public string Style, Task, TaskCount, Mode, Des, DList, Group, Chain;

    /// <summary>
    /// The unit-road keys of DList ('|' separated), in order.
    /// </summary>
    public List<string> pDList()
    {
        return new List<string>(DList.Split('|'));
    }
}
