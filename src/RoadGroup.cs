using System.Collections.Generic;

/// <summary>
/// The road ids that share one group id.
/// </summary>
public class RoadGroup
{
    public List<string> Data = new List<string>();
}
