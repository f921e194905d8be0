/// <summary>
/// A road task: the task type and target count, and the optional compound and many parts (Use* = 1).
/// </summary>
public class TaskIDData
{
    public string TaskStyle, TaskCount, UseCompound, CompoundStyle, CompoundCount, UseMany, ManyStyle, ManyCount, Des;
}
