/// <summary>
/// One row of the boss dead list (Data/Json/BossLogic/Dead/Dead.json). Nothing reads a row's
/// keys, so it holds none (JsonMapper skips the keys a row lacks).
/// </summary>
public class BL_DeadData
{
}
