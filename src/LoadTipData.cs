/// <summary>
/// One loading tip.
/// </summary>
public class LoadTipData
{
    public string Tip;
}
