/// <summary>
/// Row of the material editor table as stored in its JSON file: the key and its data.
/// </summary>
public class MaterialEditor
{
    public string ID;
    public MaterialEditorData Data = new MaterialEditorData();
}
