/// <summary>
/// Material-offset steps, '|' separated "type:time:x*y*z*w:speed".
/// </summary>
public class ShaderDeformData : ConfigDataT<ShaderDeformData>
{
    public static readonly string fileName;
    /// <summary>
    /// The static constructor sets fileName before the class is first used, and since fileName is
    /// readonly it cannot change afterwards.
    /// </summary>
    static ShaderDeformData()
    {
        fileName = "Data/XML/ShaderDeformData";
    }

    public int id { get; set; }
    public string ScriptData { get; set; }
}
