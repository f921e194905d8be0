/// <summary>
/// One row of the boss attack list (Data/Json/BossLogic/Attack/Attack.json).
/// </summary>
public class BL_AttackData
{
    public int id;
}
