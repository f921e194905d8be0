/// <summary>
/// Progress of the older framework's passes (levels): the pass that GSGame plays.
/// </summary>
public class PassDataHandle
{
    public int curGamePass = 1;
}
