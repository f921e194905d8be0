/// <summary>
/// Monster behaviour parameters. Idle_Opt and Attack_Opt stay raw strings, while distances, times
/// and speeds are floats, unlike the int fields of MonsterData.
/// </summary>
public class MonsterParData : ConfigDataT<MonsterParData>
{
    //目录.../Resources/Data/XML/
    public static readonly string fileName;
    static MonsterParData()
    {
        // This path is relative to the Resources directory named above.
        fileName = "Data/XML/MonsterParData";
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
    /// 待机状态
    /// </summary>
    public string Idle_Opt { get; set; }
    
    /// <summary>
    /// 攻击状态
    /// </summary>
    public string Attack_Opt { get; set; }
    
    /// <summary>
    /// 感知触发距离
    /// </summary>
    public float SenseTriggerDis { get; set; }
    
    /// <summary>
    /// 受击硬直时间
    /// </summary>
    public float BeHitTime { get; set; }
    
    /// <summary>
    /// hp血的上限
    /// </summary>
    public float MaxHp { get; set; }
    
    /// <summary>
    /// 当前血的量
    /// </summary>
    public float CurHp { get; set; }
    
    /// <summary>
    /// 移动速度
    /// </summary>
    public float Speed { get; set; }
    
    /// <summary>
    /// 近战攻击距离
    /// </summary>
    public float CloseToAttackDic { get; set; }
    
    /// <summary>
    /// 近战攻击速度
    /// </summary>
    public float CloseToAttackSpeed { get; set; }
    
    /// <summary>
    /// 远战攻击速度
    /// </summary>
    public float KeepAwayAttackSpeed { get; set; }
}
