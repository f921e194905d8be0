/// <summary>
/// One row of the boss dead list (Data/Json/BossLogic/Dead/Dead.json), looked up by id.
/// </summary>
public class BL_DeadData
{
    public int id;
}
