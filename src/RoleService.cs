using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates and keeps the roles of the older framework; the one created last runs and is the one the
/// game states and the camera follow.
/// </summary>
public class RoleService
{
    private static RoleService mInstance = null;

    public static RoleService Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new RoleService();
            }
            return mInstance;
        }
    }

    private List<DataTable.Role> mRoles = new List<DataTable.Role>();
    private DataTable.Role mRunningRole;

    /// <summary>
    /// The player's runner.
    /// </summary>
    public DataTable.Role CreateRole()
    {
        return AddRole("Role");
    }

    /// <summary>
    /// The robot that flies through the lottery stage.
    /// </summary>
    public DataTable.Role CreateRobot()
    {
        return AddRole("Robot");
    }

    private DataTable.Role AddRole(string name)
    {
        DataTable.Role role = new GameObject(name).AddComponent<DataTable.Role>();
        mRoles.Add(role);
        mRunningRole = role;
        return role;
    }

    /// <summary>
    /// The running role; null when there is none or it was destroyed.
    /// </summary>
    public DataTable.Role GetRunningRole()
    {
        return mRunningRole != null ? mRunningRole : null;
    }

    public void ClearRole()
    {
        foreach (DataTable.Role role in mRoles)
        {
            if (role != null)
            {
                Object.Destroy(role.gameObject);
            }
        }
        mRoles.Clear();
        mRunningRole = null;
    }
}
