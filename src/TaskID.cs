/// <summary>
/// Row of the task table as stored in its JSON file: the key and its data.
/// </summary>
public class TaskID
{
    public string ID;
    public TaskIDData Data = new TaskIDData();
}
