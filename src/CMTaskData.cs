using System.Collections.Generic;

/// <summary>
/// One daily task: its targets, each with its reward "propId*amount".
/// </summary>
public class CMTaskData : ConfigDataT<CMTaskData>
{
    public static readonly string fileName = "Data/XML/CMTaskData";

    public int id { get; set; }
    public Dictionary<int, string> pTargetNum { get; set; }
}
