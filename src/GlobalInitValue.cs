/// <summary>
/// The racing game's fixed starting values and limits.
/// </summary>
public static class GlobalInitValue
{
    /// <summary>Stamina cap, also a new player's stamina.</summary>
    public const int pPhy = 30;
    /// <summary>A new player's coins.</summary>
    public const int pCoin = 1000;
    /// <summary>Free revives of a new player.</summary>
    public const int pReborn = 1;
    /// <summary>Coins, diamonds and stamina of an unlock-all build.</summary>
    public const int pBTMoney = 999999;
    /// <summary>Number of race modes (unique levels 1..n).</summary>
    public const int pMaxLevelDataIndex = 3;
    /// <summary>Score range of the made-up leaderboard (at least 100 apart).</summary>
    public const int pMinRankScore = 500;
    public const int pMaxRankScore = 20000;
    /// <summary>Scores up to this grow on the daily leaderboard refresh.</summary>
    public const int pMaxRankTopScore = 30000;
    /// <summary>Rows shown on the leaderboard.</summary>
    public const int pMaxRankItem = 20;
    /// <summary>Mode exp won per difficulty.</summary>
    public static readonly int[] pWinLevelExp = new int[] { 25, 35, 45, 55, 65 };
    /// <summary>Exp each difficulty rank of a mode needs, one per difficulty.</summary>
    public static readonly int[] pLevelRankNeedExp = new int[] { 120, 300, 600, 1000, 1500 };
    /// <summary>Award "id:count" for reaching a leaderboard rank, one per 10 ranks of the top 100.</summary>
    public static readonly string[] pEndlessRankUpAward = new string[] {
        "20005:50", "20005:40", "20005:30", "20005:20", "20005:10",
        "20004:5000", "20004:4000", "20004:3000", "20004:2000", "20004:1000" };
}
