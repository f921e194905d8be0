/// <summary>
/// One animation clip of a model, given as the frame range FirstFrame to LastFrame. ModelId is a
/// string, unlike the int ids of the other tables.
/// </summary>
public class ModelAnimationData : ConfigDataT<ModelAnimationData>
{
    #region 自定义方法

    public static readonly string fileName;
    static ModelAnimationData()
    {
        fileName = "Data/XML/ModelAnimationData";
    }

    #endregion

    /// <summary>
    /// Id
    /// </summary>
    public string ModelId { get; set; }
    
    /// <summary>
    /// 模型名称
    /// </summary>
    public string ModelName { get; set; }
    
    /// <summary>
    /// 模型动画名称
    /// </summary>
    public string AnimationName { get; set; }
    
    /// <summary>
    /// 动画开始帧
    /// </summary>
    public int FirstFrame { get; set; }
    
    /// <summary>
    /// 动画结束帧
    /// </summary>
    public int LastFrame { get; set; }
    
    /// <summary>
    /// 动画是否循环播放
    /// </summary>
    public bool Loop { get; set; }
    
    /// <summary>
    /// 锁定朝向
    /// </summary>
    public bool LockRotation { get; set; }
    
    /// <summary>
    /// 锁定Y轴（跳跃平台）
    /// </summary>
    public bool LockY { get; set; }
    
    /// <summary>
    /// 锁定XZ轴
    /// </summary>
    public bool LockXZ { get; set; }
    
    /// <summary>
    /// 回调函数
    /// </summary>
    public string GetCallBack { get; set; }
}
