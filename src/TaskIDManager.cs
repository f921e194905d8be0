using System.Collections.Generic;

/// <summary>
/// Root of the task JSON file: its rows, in the order they are saved.
/// </summary>
public class TaskIDManager
{
    public List<TaskID> ManagerList = new List<TaskID>();
}
