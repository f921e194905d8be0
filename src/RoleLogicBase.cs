using UnityEngine;

public class RoleLogicBase : RoleBase 
{
    /// <summary>
    /// 角色控制组件
    /// </summary>
    protected CharacterController mController;
    /// <summary>
    /// 角色类型
    /// </summary>
    protected ERoleType mERoleType;

    #region override
    /// <summary>
    /// 初始化
    /// </summary>
    protected override void OnCreate()
    {
        // None holds until SetStatue. The early returns below exit only these base methods;
        // RoleLogic's switch has no None case, so nothing moves.
        mERoleType = ERoleType.None;
    }

    /// <summary>
    /// 物理刷新
    /// </summary>
    protected override void OnFixedUpdate()
    {
        base.OnFixedUpdate();
        if (mERoleType == ERoleType.None)
        {
            return;
        }
    }
    /// <summary>
    /// 刷新
    /// </summary>
    protected override void OnUpdate()
    {
        base.OnUpdate();

        if (mERoleType == ERoleType.None)
        {
            return;
        }
    }
    #endregion

    /// <summary>
    /// 设置角色状态
    /// </summary>
    /// <param name="type">Type.</param>
    public void SetStatue(ERoleType type)
    {
        // Set before OnSetStatue so overrides see the new state.
        mERoleType = type;
        OnSetStatue();
    }
    /// <summary>
    /// 角色状态设置
    /// </summary>
    protected virtual void OnSetStatue()
    {
        
    }
}
