/// <summary>
/// Row of the level table as stored in its JSON file: the key and its data.
/// </summary>
public class LevelID
{
    public string ID;
    public LevelIDData Data = new LevelIDData();
}
