using System.Collections.Generic;

/// <summary>
/// A named list of texts.
/// </summary>
public class TextClass
{
    public string name;
    public List<string> ListData = new List<string>();
}
