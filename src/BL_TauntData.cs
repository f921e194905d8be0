/// <summary>
/// One row of the boss taunt list (Data/Json/BossLogic/Taunt/Taunt.json), looked up by id.
/// </summary>
public class BL_TauntData
{
    public int id;
}
