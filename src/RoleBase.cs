/*
 * Base for role components. Create must be called explicitly to run OnCreate, and Unity's Update,
 * FixedUpdate and OnDestroy messages are forwarded to virtual hooks for subclasses.
 */
using UnityEngine;

/// <summary>
/// 角色基类
/// </summary>
public class RoleBase : MonoBehaviour 
{
    /// <summary>
    /// 初始化
    /// </summary>
    public void Create()
    {
        OnCreate();
    }
    protected virtual void OnCreate()
    {
        
    }

    #region MonoBehaviour
    private void Update()
    {
        OnUpdate();
    }
    protected virtual void OnUpdate()
    {
    }
    private void FixedUpdate()
    {
        OnFixedUpdate();
    }
    protected virtual void OnFixedUpdate()
    {
        
    }
    private void OnDestroy()
    {
        OnRelease();
    }
    protected virtual void OnRelease()
    {
        
    }
    #endregion
}
