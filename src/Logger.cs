using UnityEngine;

/// <summary>
/// The game's log: hands the lines on to the engine's log.
/// </summary>
public static class Logger
{
    public static void Error(string msg)
    {
        Debug.LogError(msg);
    }

    public static void Warning(string msg)
    {
        Debug.LogWarning(msg);
    }
}
