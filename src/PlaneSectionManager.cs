/*
 * Scene component for the plane mode. Init registers the singleton and pauses it. Each frame after
 * SetActionStart(true), and while PlanePlayer.Instance exists, the plane's position and GetSkill
 * value go to CommonSectionLogic. AddProp and AddBullet forward to the same logic.
 */
using UnityEngine;
public class PlaneSectionManager : MonoBehaviour
{
    int RoleState;
    Vector3 RolePosition;
    bool ActionStart;

    static PlaneSectionManager mInstance = null;
    public static PlaneSectionManager Instance
    {
        get
        {
            return mInstance;
        }
    }

    public void SetActionStart(bool flag)
    {
        ActionStart = flag;
    }

    public void Init()
    {
        // Instance stays null until this line, so PlanePlayer.AddWingman can't run before Init.
        mInstance = this;

        ActionStart = false;
    }

    void Update()
    {
        if (!ActionStart)
        {
            return;
        }

        if (PlanePlayer.Instance == null)
        {
            return;
        }
        RolePosition = PlanePlayer.Instance.transform.position;
        RoleState = PlanePlayer.Instance.GetSkill();

        CommonSectionLogic.Instance.SectionLogicUpdate(RolePosition, RoleState);
    }

    public Transform AddProp(string name, string path, Vector3 pos)
    {
        return CommonSectionLogic.Instance.AddProp(name, path, pos);
    }

    public Transform AddBullet(string name, string path, Vector3 pos)
    {
        return CommonSectionLogic.Instance.AddBullet(name, path, pos);
    }
}
