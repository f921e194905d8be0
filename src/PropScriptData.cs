/// <summary>
/// Script of a scripted mover: its steps, '|' separated "type:time_x*y*z_flag".
/// </summary>
public class PropScriptData : ConfigDataT<PropScriptData>
{
    public static readonly string fileName;
    static PropScriptData()
    {
        fileName = "Data/XML/PropScriptData";
    }

    public int id { get; set; }
    public string ActionStruct { get; set; }
}
