/// <summary>
/// Sky and fog colour steps, '|' separated "type:time:r*g*b*a:speed".
/// </summary>
public class SkyDeformData : ConfigDataT<SkyDeformData>
{
    public static readonly string fileName;
    static SkyDeformData()
    {
        fileName = "Data/XML/SkyDeformData";
    }

    public int id { get; set; }
    public string ScriptData { get; set; }
}
