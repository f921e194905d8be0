using System;
using UnityEngine;

/// <summary>
/// The game's clock: the frame times and the current date.
/// </summary>
public class TimeManager : SingletonNoMono<TimeManager>
{
    public static float deltaTime { get { return Time.deltaTime; } }

    public static float fixedDeltaTime { get { return Time.fixedDeltaTime; } }

    public DateTime pNewDate { get { return DateTime.Now; } }
}
