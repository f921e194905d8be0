/// <summary>
/// A reborn point and its grammar.
/// </summary>
public class RebornIDData
{
    public string Des, Grammar;
}
