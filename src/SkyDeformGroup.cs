/// <summary>
/// Sky colour animation of a level: slots '|' separated, each a '*' list of SkyDeformData ids of
/// which one is picked.
/// </summary>
public class SkyDeformGroup : ConfigDataT<SkyDeformGroup>
{
    public static readonly string fileName;
    static SkyDeformGroup()
    {
        fileName = "Data/XML/SkyDeformGroup";
    }

    public int id { get; set; }
    public string ScriptData { get; set; }
}
