/// <summary>
/// Scripted mover row: whether it runs a script, the distance that starts it, its speed, whether the
/// script cycles, and its PropScriptData ids ('|' list).
/// </summary>
public class VarSpeedData : ConfigDataT<VarSpeedData>
{
    public static readonly string fileName;
    static VarSpeedData()
    {
        fileName = "Data/XML/VarSpeedData";
    }

    public int id { get; set; }
    public bool UseScript { get; set; }
    public float SenseTriggerDis { get; set; }
    public float Speed { get; set; }
    public bool UseCycle { get; set; }
    public string PropScript { get; set; }
}
