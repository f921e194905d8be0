/// <summary>
/// A level variant: its road grammar, sky, editor table (BelongEditor 0 = main), road mode and length.
/// </summary>
public class LevelIDData
{
    public string Grammar, Des, SkyID, BelongEditor, UseAll, RoadCount, RoadLength, UseOrder;
}
