using UnityEngine;

/// <summary>
/// 任务数据
/// </summary>
public class TaskCalData
{
    /// <summary>
    /// 任务ID
    /// </summary>
    public int TaskTypeID;

    /// <summary>
    /// 当前的数值
    /// </summary>
    public int TaskCurData;

    /// <summary>
    /// 任务数据目标
    /// </summary>
    public int TaskMaxData;

    /// <summary>
    /// 任务完成标记
    /// </summary>
    public bool TaskFinishFlag;

    /// <summary>
    /// No use of this value appears in this file.
    /// </summary>
    public int TaskOffsetData;

    public TaskCalData()
    {
    }
}
