/// <summary>
/// Layers of the runner's track items and car triggers (Unity layer indices); those the arena also
/// names come from PELLEVIKLayerDefine.
/// </summary>
public enum EItemLayer
{
    Ground = PELLEVIKLayerDefine.Layer_Ground_Index,
    Character = PELLEVIKLayerDefine.Layer_Character_Index,
    Obstacle = PELLEVIKLayerDefine.Layer_Obstacle_Index,
    PhysicalTrigger = 24,
    Prop = 25,
    FrontTrigger = 28,
}
