using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Random picks: numbers in a range and entries of a list (the upper bound of an int range is left out).
/// </summary>
public static class RandomHelper
{
    public static int GetRandom(int max)
    {
        return Random.Range(0, max);
    }

    public static int GetRandom(int min, int max)
    {
        return Random.Range(min, max);
    }

    public static float GetRandom(float min, float max)
    {
        return Random.Range(min, max);
    }

    /// <summary>
    /// One entry other than except, or except itself when the list holds nothing else.
    /// </summary>
    public static string GetRandom(List<string> list, string except)
    {
        return GetRandom(list, except, except);
    }

    /// <summary>
    /// One entry other than the two given, or any entry when the list holds nothing else.
    /// </summary>
    public static string GetRandom(List<string> list, string except1, string except2)
    {
        List<string> rest = list.FindAll(s => s != except1 && s != except2);
        if (rest.Count == 0)
            rest = list;
        return rest[Random.Range(0, rest.Count)];
    }

    /// <summary>
    /// count different entries of the list (all of them at most), in random order.
    /// </summary>
    public static List<string> GetRandomList(List<string> list, int count)
    {
        List<string> rest = new List<string>(list);
        List<string> result = new List<string>();
        while (result.Count < count && rest.Count > 0)
        {
            int index = Random.Range(0, rest.Count);
            result.Add(rest[index]);
            rest.RemoveAt(index);
        }
        return result;
    }
}
