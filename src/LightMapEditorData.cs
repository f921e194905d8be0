/// <summary>
/// A light-map editor entry: the lit scene, its light prefab and the road prefab.
/// </summary>
public class LightMapEditorData
{
    public string LightScenePath, LightSceneName, LightPrefabPath, LightPrefabName, RoadPrefabPath, Lock, Des, Enum;
}
