/// <summary>
/// Row of the monster action table. ActionStruct is kept as raw text.
/// </summary>
public class MonsterOptData : ConfigDataT<MonsterOptData>
{
    public static readonly string fileName;
    static MonsterOptData()
    {
        fileName = "Data/XML/MonsterOptData";
    }

    /// <summary>
    /// 参数表id
    /// </summary>
    public int id { get; set; }
    
    /// <summary>
    /// 备注
    /// </summary>
    public string des { get; set; }
    
    /// <summary>
    /// 动作
    /// </summary>
    public string ActionStruct { get; set; }
}
