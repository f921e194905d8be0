namespace LitJson
{
    /// <summary>
    /// Named by JsonTypes.cs (its WrapperFactory delegate); nothing calls through it, so it
    /// declares nothing.
    /// </summary>
    public interface IJsonWrapper
    {
    }
}
