using System.Collections.Generic;

/// <summary>
/// Root of the light-map editor JSON file: its rows, in the order they are saved.
/// </summary>
public class LightMapEditorManager
{
    public List<LightMapEditor> ManagerList = new List<LightMapEditor>();
}
