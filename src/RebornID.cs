/// <summary>
/// Row of the reborn point table as stored in its JSON file: the key and its data.
/// </summary>
public class RebornID
{
    public string ID;
    public RebornIDData Data = new RebornIDData();
}
