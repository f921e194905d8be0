/// <summary>
/// 碰碰车枚举
/// </summary>
public static class ColEnum
{
    /// <summary>
    /// 异常状态: a car hit by a skill is electrified for a while and cannot cast its own skill.
    /// </summary>
    public enum AnomalyStatus
    {
        None,
        Lightning,
    }
}
