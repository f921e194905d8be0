using System.Collections.Generic;

/// <summary>
/// Named arguments handed to coroutines and scene loads.
/// </summary>
public class ParamTable
{
    private Dictionary<string, string> mStrings = new Dictionary<string, string>();

    public void SetString(string key, string value)
    {
        mStrings[key] = value;
    }

    public string GetString(string key)
    {
        string value;
        return mStrings.TryGetValue(key, out value) ? value : null;
    }
}
