using System;
using System.Collections.Generic;

public class MonsterData : ConfigDataT<MonsterData>
{

    #region 自定义方法

    public static readonly string fileName;
    static MonsterData()
    {
        fileName = "Data/XML/MonsterData";
    }

    

    #endregion

    /// <summary>
    /// 怪物ID
    /// </summary>
    public int id { get; set; }
    
    /// <summary>
    /// 怪物名称
    /// </summary>
    public string name { get; set; }
    
    /// <summary>
    /// 攻击类型
    /// </summary>
    public string type { get; set; }
    
    /// <summary>
    /// 死亡效果
    /// </summary>
    public string dieEffect { get; set; }
    
    /// <summary>
    /// 移动速度
    /// </summary>
    public int moveSpeed { get; set; }
    
    /// <summary>
    /// 攻击玩家距离
    /// </summary>
    public int attackPlayerDist { get; set; }
    
    /// <summary>
    /// 击杀怪物得分
    /// </summary>
    public int killScore { get; set; }
    
    /// <summary>
    /// 受伤害时会造成半径范围的所有怪物受伤害的距离
    /// </summary>
    public int hurtDist { get; set; }
    
    /// <summary>
    /// 怪物受到伤害
    /// </summary>
    public int Hurt { get; set; }
    
    /// <summary>
    /// 材质
    /// </summary>
    public string material { get; set; }
    
    /// <summary>
    /// Hp
    /// </summary>
    public int Hp { get; set; }
}

/// <summary>
/// 怪物贴图
/// </summary>
public class MonsterMaterial
{
    List<string> details = new List<string>();

    /// <summary>
    /// text is "key:path|key:path|...", and only the part after each key is kept. Position decides
    /// the role: the first is normal, the second injury, the third walk. For example,
    /// "a:T/m1|b:T/m1h" gives Normal "T/m1", Injury "T/m1h" and an empty Walk.
    /// </summary>
    public MonsterMaterial(string text)
    {
        // "|"[0] is the char '|', so this calls the Split(params char[]) overload.
        var list = text.Split("|"[0]);
        for (int i = 0; i < list.Length; i++)
        {
            var item = list[i].Split(":"[0]);
            // A segment without ':' throws here. A path containing ':' is cut at that colon.
            details.Add(item[1]);
        }
    }

    /// <summary>
    /// 普通图
    /// </summary>
    public string NormalPath
    {
        get
        {
            // Fewer entries than needed give an empty string instead of throwing.
            if (details.Count > 0)
                return details[0];
            return string.Empty;
        }
    }

    /// <summary>
    /// 受伤图
    /// </summary>
    public string InjuryPath
    {
        get
        {
            if (details.Count > 1)
                return details[1];
            return string.Empty;
        }
    }

    /// <summary>
    /// 走路图
    /// </summary>
    public string WalkPath
    {
        get
        {
            if (details.Count > 2)
                return details[2];
            return string.Empty;
        }
    }
}
