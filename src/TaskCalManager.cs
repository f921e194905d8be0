using System.Collections.Generic;

/// <summary>
/// The road tasks of a run (the endless race's tasks too): a task point starts the tasks of its
/// TaskID row, the listeners (ITaskCalNoise) are told, and a TaskCycle section moves on once
/// every running task is done. Listeners update the progress on the same TaskCalData objects.
/// </summary>
public class TaskCalManager
{
    private static TaskCalManager mInstance = null;
    public static TaskCalManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new TaskCalManager();
            }
            return mInstance;
        }
    }

    private List<ITaskCalNoise> mNotifyList = new List<ITaskCalNoise>();
    private List<TaskCalData> mTaskList = new List<TaskCalData>();
    private int mTaskID = -1;

    public void RegisterNotify(ITaskCalNoise notify)
    {
        if (!mNotifyList.Contains(notify))
        {
            mNotifyList.Add(notify);
        }
    }

    public void UnRegisterNotify(ITaskCalNoise notify)
    {
        mNotifyList.Remove(notify);
    }

    /// <summary>
    /// A task point was reached: the tasks of TaskID row taskId start (its main task, and its
    /// compound and many parts when switched on). The task already running is not restarted when
    /// the section repeats.
    /// </summary>
    public void TaskPropLogic(int taskId, int section)
    {
        TaskIDData data;
        if (taskId == mTaskID || !CfgCollectorManager.Instance.pTaskIDEditor.TryGetValue(taskId.ToString(), out data))
        {
            return;
        }
        CleanTaskInfo();
        mTaskID = taskId;
        AddTask(data.TaskStyle, data.TaskCount);
        if (data.UseCompound == "1")
        {
            AddTask(data.CompoundStyle, data.CompoundCount);
        }
        if (data.UseMany == "1")
        {
            AddTask(data.ManyStyle, data.ManyCount);
        }
        foreach (ITaskCalNoise notify in mNotifyList.ToArray())
        {
            notify.OnTaskInitListPoint(new List<TaskCalData>(mTaskList));
            foreach (TaskCalData task in mTaskList)
            {
                notify.OnTaskInitPoint(task);
            }
        }
    }

    private void AddTask(string style, string count)
    {
        TaskCalData task = new TaskCalData();
        task.TaskTypeID = int.Parse(style);
        task.TaskMaxData = int.Parse(count);
        mTaskList.Add(task);
    }

    /// <summary>
    /// True once tasks were started and each has reached its target.
    /// </summary>
    public bool GetFinishPoint()
    {
        foreach (TaskCalData task in mTaskList)
        {
            task.TaskFinishFlag = task.TaskFinishFlag || task.TaskCurData >= task.TaskMaxData;
            if (!task.TaskFinishFlag)
            {
                return false;
            }
        }
        return mTaskList.Count > 0;
    }

    public void CleanTaskInfo()
    {
        mTaskList.Clear();
        mTaskID = -1;
        foreach (ITaskCalNoise notify in mNotifyList.ToArray())
        {
            notify.OnTaskClean();
        }
    }
}
