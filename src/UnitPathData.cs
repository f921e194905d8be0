/// <summary>
/// A unit id's prefab path (Path) and preload amount (Amo).
/// </summary>
public class UnitPathData
{
    public string Path, Type, Use, Amo, Consumption, Des;
}
