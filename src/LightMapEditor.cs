/// <summary>
/// Row of the light-map editor table as stored in its JSON file: the key and its data.
/// </summary>
public class LightMapEditor
{
    public string ID;
    public LightMapEditorData Data = new LightMapEditorData();
}
