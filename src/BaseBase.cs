using UnityEngine;


/// <summary>
/// Base data shared by track items: the original transform, the configuration string BaseData, and
/// scheduling settings.
/// </summary>
public class BaseBase : MonoBehaviour {
    protected Vector3 OrgV3Pos;
    protected Vector3 OrgV3Rot;
    protected Vector3 OrgV3Scale;
    protected string OrgBaseData;
    /// <summary>
    /// The current time in available time, and like the scheduled.
    /// </summary>
    static protected float MaxScheduledTime = 5;
    protected float CurScheduledTime = 0;
    public bool UseStepTime = false;

    public bool TriggerMul=false;


    /// <summary>
    /// Subclasses parse this as an int or use it as a configuration key, so it must stay numeric or
    /// be a valid key.
    /// </summary>
    public string BaseData = "0";
    public float PropStartDis = 60f;

    public bool UseScheduledReset = false;

}
