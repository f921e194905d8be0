/// <summary>
/// Row of the loading tip table as stored in its JSON file: the key and its data.
/// </summary>
public class LoadTipID
{
    public string ID;
    public LoadTipData Data = new LoadTipData();
}
