/*
 * Applies the same curve-driven shake as the position version, but to local Euler angles around a
 * base rotation captured in Start. On each physics step the angles are set to that base plus the
 * curve value scaled per axis. Any rotation set by other code while it shakes is therefore
 * overwritten.
 */
using UnityEngine;

public class CameraShakeAngle : MonoBehaviour
{
    public enum PlayType
    {
        Stop,
        Loop,
        Once
    }

    private PlayType mPlayType = PlayType.Stop;
    private float timer = 0.0f;
    private Vector3 thisAngle;
    private Vector3 shakeAngle;

    /// <summary>
    /// 多久播放一次
    /// </summary>
    public float startTime = 1.0f;
    /// <summary>
    /// 方向力度
    /// </summary>
    public Vector3 directionStrength = new Vector3(0.0f, 1.0f, 0.0f);
    /// <summary>
    /// 速度
    /// </summary>
    public float Speed = 1.0f;
    /// <summary>
    /// 震动曲线
    /// </summary>
    public AnimationCurve curve = new AnimationCurve(new Keyframe[]
                                                       {
                                                           new Keyframe(0, 0.3f),
                                                           new Keyframe(0.3f, -0.3f),
                                                           new Keyframe(0.6f, 0.3f),
                                                           new Keyframe(0.9f, -0.3f),
                                                           new Keyframe(1.2f, 0.3f),
                                                       });


    // Use this for initialization
    void Start()
    {
        Stop();
        // The base is read once here. Later rotation changes are not picked up as the base.
        thisAngle = this.transform.localEulerAngles;
    }

    public void SetData(PlayType _type, Vector3 _dirStrength, AnimationCurve _curve)
    {
        timer = 0.0f;
        mPlayType = _type;
        directionStrength = _dirStrength;
        curve = _curve;
    }

    public void Stop()
    {
        mPlayType = PlayType.Stop;
    }

    void FixedUpdate()
    {
        if (mPlayType == PlayType.Stop) return;


        // At timer 0, with directionStrength (0,1,0) and the default curve, the y angle becomes
        // the base plus 0.3 degrees.
        shakeAngle = new Vector3(curve.Evaluate(timer * Speed) * directionStrength.x, curve.Evaluate(timer * Speed) * directionStrength.y, curve.Evaluate(timer * Speed) * directionStrength.z);

        transform.localEulerAngles = shakeAngle + thisAngle;

        timer += Time.deltaTime;

        // The cycle ends at the last keyframe's time, measured in unscaled timer, so the curve
        // needs at least one key.
        Keyframe frame = curve.keys[curve.keys.Length - 1];

        switch (mPlayType)
        {
            case PlayType.Loop:
                if (timer >= frame.time)
                    timer = 0;
                break;
            case PlayType.Once:
                // When Once stops, the last angle offset stays applied and is not reset to the
                // base.
                if (timer >= frame.time)
                    mPlayType = PlayType.Stop;
                break;
            default:
                break;
        }
    }
}
