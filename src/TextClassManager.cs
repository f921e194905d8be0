using System.Collections.Generic;

/// <summary>
/// Root of the text class JSON file: its rows, in the order they are saved.
/// </summary>
public class TextClassManager
{
    public List<TextClass> ManagetList = new List<TextClass>();
}
