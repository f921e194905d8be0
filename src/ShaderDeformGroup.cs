/// <summary>
/// Material-offset animation of a level: slots '|' separated, each a '*' list of ShaderDeformData ids
/// of which one is picked.
/// </summary>
public class ShaderDeformGroup : ConfigDataT<ShaderDeformGroup>
{
    public static readonly string fileName;
    static ShaderDeformGroup()
    {
        fileName = "Data/XML/ShaderDeformGroup";
    }

    public int id { get; set; }
    public string ScriptData { get; set; }
}
