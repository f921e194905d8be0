using System.Collections.Generic;

/// <summary>
/// A CSV table under Resources: the first line names the columns, each further line is a data row,
/// read by its 1-based row number and column name.
/// </summary>
public class IData
{
    private List<string> mHeads = new List<string>();
    private List<string[]> mRows = new List<string[]>();

    /// <summary>
    /// Loads the table at path (the ".csv" may be given); a missing table leaves no rows.
    /// </summary>
    protected void InitData(string path)
    {
        mHeads.Clear();
        mRows.Clear();
        ResTextAsset res = ObjectLoader.LoadTextAsset(path);
        if (res == null)
        {
            Logger.Error("IData Load Failed!!!! path=" + path);
            return;
        }
        string[] lines = res.pText.text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        res.Destroy();
        for (int i = 0; i < lines.Length; i++)
        {
            string[] cells = lines[i].Split(',');
            if (i == 0)
            {
                mHeads.AddRange(cells);
            }
            else
            {
                mRows.Add(cells);
            }
        }
    }

    public int GetDataRow()
    {
        return mRows.Count;
    }

    /// <summary>
    /// The cell of column name in data row row (1-based); empty when the row is shorter.
    /// </summary>
    public string GetProperty(string name, int row)
    {
        string[] cells = mRows[row - 1];
        int col = mHeads.IndexOf(name);
        return col < cells.Length ? cells[col].Trim() : string.Empty;
    }
}
