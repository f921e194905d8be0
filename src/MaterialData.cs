/// <summary>
/// A material animated by the sky shader script: its Resources path (ScriptData).
/// </summary>
public class MaterialData : ConfigDataT<MaterialData>
{
    public static readonly string fileName;
    static MaterialData()
    {
        fileName = "Data/XML/MaterialData";
    }

    public int id { get; set; }
    public string ScriptData { get; set; }
}
