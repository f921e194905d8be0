/// <summary>
/// Row of a unit-road table as stored in its JSON file: the key and its layout.
/// </summary>
public class UnitInfo
{
    public string ID;
    public UnitInfoDetail Detail = new UnitInfoDetail();
}
