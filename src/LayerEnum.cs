/// <summary>
/// Layers the cars' rays look for (Unity layer indices).
/// </summary>
public enum LayerEnum
{
    SlopeLayer = 22,
    RoadPoint = PELLEVIKLayerDefine.Layer_RoadPoint_Index,
}
