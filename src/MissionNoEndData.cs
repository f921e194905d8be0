/// <summary>
/// Row type for the endless-mode mission table at CONFIG_PATH.
/// </summary>
public class MissionNoEndData : ConfigDataT<MissionNoEndData>
{
    private const string CONFIG_PATH = "Data/XML/MissionNoEndData";
    public static readonly string fileName;
    /// <summary>
    /// fileName is readonly, so it can only be set here. The static constructor runs once, before
    /// the type is first used.
    /// </summary>
    static MissionNoEndData()
    {
        fileName = CONFIG_PATH;
    }

    /// <summary>
    /// id
    /// </summary>
    public int id { get; set; }
    
    /// <summary>
    /// 无尽模式任务
    /// </summary>
    public int missionTypeId { get; set; }
    
    
    /// <summary>
    /// 排序
    /// </summary>
    public int order { get; set; }
    
    /// <summary>
    /// 图标
    /// </summary>
    public int missionIcon { get; set; }
    
    /// <summary>
    /// 任务内容
    /// </summary>
    public string missionContent { get; set; }
    
    /// <summary>
    /// 奖励类型
    /// </summary>
    public int rewardType { get; set; }
    
    /// <summary>
    /// 奖励值
    /// </summary>
    public int rewardValue { get; set; }
    
    /// <summary>
    /// 参数
    /// </summary>
    public int parameter { get; set; }
}
