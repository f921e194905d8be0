using UnityEngine;

public class RoleAniBase : RoleBase 
{
    /// <summary>
    /// 角色动画组件
    /// </summary>
    protected Animator mAnimator;
    /// <summary>
    /// 角色动画类型
    /// </summary>
    protected ERoleAniType mERoleAniType;

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void OnCreate()
    {
        // Run is the default until SetStatue is called.
        mERoleAniType = ERoleAniType.Run;
    }
    /// <summary>
    /// 设置角色动画状态
    /// </summary>
    /// <param name="type">Type.</param>
    public void SetStatue(ERoleAniType type)
    {
        // Stored before OnSetStatue because overrides read mERoleAniType.
        mERoleAniType = type;
        OnSetStatue();
    }

    /// <summary>
    /// 角色动画状态设置
    /// </summary>
    protected virtual void OnSetStatue()
    {
        
    }
    /// <summary>
    /// 判断动画事件是否存在
    /// </summary>
    /// <returns><c>true</c>, if exist trigger was ised, <c>false</c> otherwise.</returns>
    /// <param name="triggerName">Trigger name.</param>
    protected bool IsExistTrigger(string triggerName)
    {
        // Matches any parameter type by exact, case-sensitive name. Returns false when nothing
        // matches.
        bool result = false;
        //获取所有参数
        AnimatorControllerParameter[] values = mAnimator.parameters;
        foreach (AnimatorControllerParameter tmpValue in values)
        {
            if (tmpValue.name.Equals(triggerName))
            {
                result = true;
                break;
            }
        }
        return result;
    }
}
