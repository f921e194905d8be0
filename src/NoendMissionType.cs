/// <summary>
/// 无尽模式任务模板
/// </summary>
public class NoendMissionType : ConfigDataT<NoendMissionType>
{
    /// <summary>
    /// Same pattern as MissionNoEndData: fileName is assigned once from CONFIG_PATH.
    /// </summary>
    private const string CONFIG_PATH = "Data/XML/NoendMissionType";
    public static readonly string fileName;
    static NoendMissionType()
    {
        fileName = CONFIG_PATH;
    }

    /// <summary>
    /// id
    /// </summary>
    public int id { get; set; }
    
    /// <summary>
    /// 图标
    /// </summary>
    public int missionIcon { get; set; }
}
