using System.Collections.Generic;

/// <summary>
/// Root of the prop-group JSON file: its rows, in the order they are saved.
/// </summary>
public class PropGroupEditorManager
{
    public List<PropGroupEditor> ManagerList = new List<PropGroupEditor>();
}
