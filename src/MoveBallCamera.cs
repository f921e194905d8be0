using UnityEngine;

/// <summary>
/// The ball run's camera: it keeps behind and above the ball, looking at it; a camera prop can
/// lower it (SetCameraHeight) and put it back.
/// </summary>
public class MoveBallCamera : MonoBehaviour
{
    private const float DefaultHeight = 4f;
    private const float Distance = 8f;
    private const float HeightLerp = 3f;

    public static MoveBallCamera Instance { get; private set; }

    private Transform mTarget;
    private float mHeight = DefaultHeight;
    private float mCurHeight = DefaultHeight;

    public void Init(Transform target)
    {
        Instance = this;
        mTarget = target;
        gameObject.tag = "MainCamera";
        gameObject.AddComponent<Camera>();
        Follow(1f);
    }

    public void SetCameraHeight(float height)
    {
        mHeight = height;
    }

    public void ResetCameraHeight()
    {
        mHeight = DefaultHeight;
    }

    void LateUpdate()
    {
        if (mTarget != null)
        {
            Follow(Mathf.Clamp01(HeightLerp * Time.deltaTime));
        }
    }

    /// <summary>
    /// Moves to the place behind the ball, easing the height by t.
    /// </summary>
    private void Follow(float t)
    {
        mCurHeight = Mathf.Lerp(mCurHeight, mHeight, t);
        transform.position = mTarget.position + new Vector3(0f, mCurHeight, -Distance);
        transform.LookAt(mTarget);
    }
}
