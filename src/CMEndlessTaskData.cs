using System.Collections.Generic;

/// <summary>
/// One endless-race task (id = TaskCalType): its text ({0} = progress) and its targets, each with its
/// reward "propId*amount".
/// </summary>
public class CMEndlessTaskData : ConfigDataT<CMEndlessTaskData>
{
    public static readonly string fileName = "Data/XML/CMEndlessTaskData";

    public int id { get; set; }
    public string pContent { get; set; }
    public Dictionary<int, string> pTargetNum { get; set; }
}
