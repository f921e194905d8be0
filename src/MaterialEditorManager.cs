using System.Collections.Generic;

/// <summary>
/// Root of the material editor JSON file: its rows, in the order they are saved.
/// </summary>
public class MaterialEditorManager
{
    public List<MaterialEditor> ManagerList = new List<MaterialEditor>();
}
