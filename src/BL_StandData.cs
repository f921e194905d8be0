/// <summary>
/// One row of the boss stand list (Data/Json/BossLogic/Stand/Stand.json), looked up by id.
/// </summary>
public class BL_StandData
{
    public int id;
}
