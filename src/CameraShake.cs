/*
 * Offsets the object's position on each physics step by a curve value scaled per axis, either
 * looping or playing once until it stops. The previous step's offset is removed before the new one
 * is added, so movement made by other code in between is kept. SetData restarts playback from the
 * curve's start. Start resets the mode to Stop, so a shake runs only after SetData picks Loop or
 * Once.
 */
using UnityEngine;

/// <summary>
/// 特殊相机晃动脚本
/// </summary>
public class CameraShake : MonoBehaviour
{
    public enum PlayType
    {
        Stop,
        Loop,
        Once
    }

    private PlayType mPlayType = PlayType.Stop;
    private float timer = 0.0f;
    private Vector3 thisPosition;
    /// <summary>
    /// Offset applied on the last step. It starts at zero, so the first subtraction leaves the
    /// position unchanged.
    /// </summary>
    private Vector3 shakePosition;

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

        thisPosition = transform.position - shakePosition;
        // With directionStrength (0,1,0), Speed 1 and the default curve, timer 0.3 gives an offset
        // of (0,-0.3,0).
        shakePosition = new Vector3(curve.Evaluate(timer * Speed) * directionStrength.x, curve.Evaluate(timer * Speed) * directionStrength.y, curve.Evaluate(timer * Speed) * directionStrength.z);

        transform.position = shakePosition + thisPosition;

        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the timer advances by
        // that amount on each call.
        timer += Time.deltaTime;

        // The curve needs at least one keyframe. The end check uses timer, not timer * Speed, so
        // Speed changes how much of the curve is sampled but not how long a cycle lasts.
        Keyframe frame = curve.keys[curve.keys.Length - 1];

        switch (mPlayType)
        {
            case PlayType.Loop:
                if (timer >= frame.time)
                    timer = 0;
                break;
            case PlayType.Once:
                // Once stops on the step where the timer reaches the end, and the last offset
                // stays applied to the position.
                if (timer >= frame.time)
                    mPlayType = PlayType.Stop;
                break;
            default:
                break;
        }
    }
}
