/// <summary>
/// Row of the way point group table as stored in its JSON file: the key and its data.
/// </summary>
public class WayPointIDGroup
{
    public string ID;
    public WayPointIDGroupData Data = new WayPointIDGroupData();
}
