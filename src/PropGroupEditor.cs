/// <summary>
/// Row of the prop-group table as stored in its JSON file: the key and its group.
/// </summary>
public class PropGroupEditor
{
    public string ID;
    public PropGroupEditorData Detail = new PropGroupEditorData();
}
