/// <summary>
/// Run data of the older framework: distances of the battle / lottery stage, the HP, and the goal
/// the run reached last.
/// </summary>
public class GameData
{
    private static GameData mInstance = null;

    public static GameData Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new GameData();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// 距离终点的距离
    /// </summary>
    public float BattleDistance;

    /// <summary>
    /// 上次显示的距离
    /// </summary>
    public float LastDistance;

    /// <summary>
    /// 场景消失的距离
    /// </summary>
    public float BattleEndDistance;

    /// <summary>
    /// 当前血量
    /// </summary>
    public int CurHp;

    /// <summary>
    /// Map id of the goal reached last (0: none yet).
    /// </summary>
    public int pGoalMapID { get; private set; }

    public void ReachGoal(int mapId)
    {
        pGoalMapID = mapId;
    }

    /// <summary>
    /// A new run: no distance covered, no goal reached.
    /// </summary>
    public void ResetRun()
    {
        BattleDistance = 0f;
        LastDistance = 0f;
        BattleEndDistance = 0f;
        pGoalMapID = 0;
    }
}
