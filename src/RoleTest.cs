/*
 * On Awake, makes sure pObj carries a RoleLogic, calls Create on it and sets it to Move; pObj must
 * be assigned before Awake.
 */
using UnityEngine;

public class RoleTest : MonoBehaviour 
{
    public GameObject pObj;
    
    private RoleLogic mRoleLogic;
    
    private void Awake()
    {
        mRoleLogic = pObj.GetComponent<RoleLogic>();
        if (mRoleLogic == null)
        {
            mRoleLogic = pObj.AddComponent<RoleLogic>();
        }
        mRoleLogic.Create();
        mRoleLogic.SetStatue(ERoleType.Move);
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start() 
    {

    }

}
