/// <summary>
/// One row of the boss attack list (Data/Json/BossLogic/Attack/Attack.json). Nothing reads a row's
/// keys, so it holds none (JsonMapper skips the keys a row lacks).
/// </summary>
public class BL_AttackData
{
}
