/// <summary>
/// A gift pack (id = gift id).
/// </summary>
public class DLGiftData : ConfigDataT<DLGiftData>
{
    public static readonly string fileName = "Data/XML/DLGiftData";

    public int id { get; set; }
    public string name { get; set; }
}
