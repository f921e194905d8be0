/// <summary>
/// Row of the way point table as stored in its JSON file: the key and its data.
/// </summary>
public class WayPointID
{
    public string ID;
    public WayPointIDData Data = new WayPointIDData();
}
