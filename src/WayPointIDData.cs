/// <summary>
/// A way path: its points ("x*y*z|..."), their actions, and its mark path and degree.
/// </summary>
public class WayPointIDData
{
    public string Des, Grammar, GrammarAction, MarkPath, MarkDegree;
}
