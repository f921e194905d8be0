/// <summary>
/// One row of the boss dead list (Data/Json/BossLogic/Dead/Dead.json).
/// </summary>
public class BL_DeadData
{
    public int id;
}
