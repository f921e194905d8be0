/// <summary>
/// One row of the boss enter list (Data/Json/BossLogic/Enter/Enter.json).
/// </summary>
public class BL_EnterData
{
    public int id;
}
