/// <summary>
/// Row of the unit path table as stored in its JSON file: the key and its data.
/// </summary>
public class UnitPath
{
    public string ID;
    public UnitPathData Data = new UnitPathData();
}
