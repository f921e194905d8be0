namespace LitJson
{
    /// <summary>
    /// Named by JsonTypes.cs (its ExporterFunc delegates); JsonMapper.ToJson writes the text
    /// itself, so it holds nothing.
    /// </summary>
    public class JsonWriter
    {
    }
}
