/// <summary>
/// One row of the boss enter list (Data/Json/BossLogic/Enter/Enter.json). Nothing reads a row's
/// keys, so it holds none (JsonMapper skips the keys a row lacks).
/// </summary>
public class BL_EnterData
{
}
