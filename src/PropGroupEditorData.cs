/// <summary>
/// A saved prop group: its description, lock, style and the group itself.
/// </summary>
public class PropGroupEditorData
{
    public string Des, Lock, Style;
    public UnitInfoDataGroup DataGroup = new UnitInfoDataGroup();
}
