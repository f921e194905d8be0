/// <summary>
/// Row of the road table as stored in its JSON file: the key and its data.
/// </summary>
public class RoadID
{
    public string ID;
    public RoadIDData Data = new RoadIDData();
}
