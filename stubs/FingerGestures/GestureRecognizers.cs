// Stand-in for FingerGestures (not available on this machine): the drag recognizer, which follows the
// touches each frame and raises OnDrag (Started / Updated / Ended) to EventMessageTarget.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GestureRecognitionState { Ready, Started, InProgress, Failed, Ended, Recognized = Ended }

public enum ContinuousGesturePhase { None, Started, Updated, Ended }

public abstract class Gesture
{
    public GestureRecognizer Recognizer;
    public float StartTime;
    public Vector2 StartPosition;
    public Vector2 Position;
    public GameObject Selection;
    public GestureRecognitionState State { get; internal set; }
    public float ElapsedTime { get { return Time.time - StartTime; } }
}

public abstract class ContinuousGesture : Gesture
{
    public ContinuousGesturePhase Phase
    {
        get
        {
            switch (State)
            {
                case GestureRecognitionState.Started: return ContinuousGesturePhase.Started;
                case GestureRecognitionState.InProgress: return ContinuousGesturePhase.Updated;
                case GestureRecognitionState.Ended:
                case GestureRecognitionState.Failed: return ContinuousGesturePhase.Ended;
                default: return ContinuousGesturePhase.None;
            }
        }
    }
}

public class DragGesture : ContinuousGesture
{
    /// <summary>Movement since the last event.</summary>
    public Vector2 DeltaMove;
    /// <summary>Movement since the fingers went down.</summary>
    public Vector2 TotalMove { get { return Position - StartPosition; } }
}

public delegate void GestureEventHandler<T>(T gesture) where T : Gesture;

public abstract class GestureRecognizer : MonoBehaviour
{
    public int RequiredFingerCount = 1;
    public bool UseSendMessage = true;
    public string EventMessageName;
    [NonSerialized] public GameObject EventMessageTarget;

    protected abstract string GetDefaultEventMessageName();

    protected virtual void Awake()
    {
        if (string.IsNullOrEmpty(EventMessageName)) EventMessageName = GetDefaultEventMessageName();
        if (EventMessageTarget == null) EventMessageTarget = gameObject;
    }

    /// <summary>The touches still on the screen or lifted this frame, in finger order.</summary>
    protected static List<Touch> CurrentTouches()
    {
        return new List<Touch>(Input.touches);
    }
    protected static Vector2 Average(List<Touch> touches)
    {
        Vector2 sum = Vector2.zero;
        foreach (Touch t in touches) sum += t.position;
        return touches.Count == 0 ? sum : sum / touches.Count;
    }
}

public abstract class GestureRecognizerTS<T> : GestureRecognizer where T : Gesture, new()
{
    public event GestureEventHandler<T> OnGesture;

    protected void RaiseEvent(T gesture)
    {
        OnGesture?.Invoke(gesture);
        if (UseSendMessage && EventMessageTarget != null && !string.IsNullOrEmpty(EventMessageName))
            EventMessageTarget.SendMessage(EventMessageName, gesture, SendMessageOptions.DontRequireReceiver);
    }
}

public abstract class ContinuousGestureRecognizer<T> : GestureRecognizerTS<T> where T : ContinuousGesture, new() { }

public class DragRecognizer : ContinuousGestureRecognizer<DragGesture>
{
    /// <summary>How far (pixels) the fingers must move before the drag starts.</summary>
    public float MoveTolerance = 5f;

    DragGesture m_Gesture;
    bool m_Tracking;
    Vector2 m_Last;

    protected override string GetDefaultEventMessageName() { return "OnDrag"; }

    void Update()
    {
        List<Touch> touches = CurrentTouches();
        bool lifted = touches.Exists(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
        bool held = touches.Count == RequiredFingerCount && !lifted;
        Vector2 pos = Average(touches);

        if (m_Gesture != null && (m_Gesture.State == GestureRecognitionState.Started || m_Gesture.State == GestureRecognitionState.InProgress))
        {
            if (touches.Count != RequiredFingerCount) { End(m_Last); return; }
            if (lifted) { End(pos); return; }
            if (pos == m_Last) return;
            m_Gesture.DeltaMove = pos - m_Last;
            m_Gesture.Position = pos;
            m_Last = pos;
            m_Gesture.State = GestureRecognitionState.InProgress;
            RaiseEvent(m_Gesture);
            return;
        }

        if (!held) { m_Tracking = false; return; }
        if (!m_Tracking)
        {
            m_Tracking = true;
            m_Gesture = new DragGesture { Recognizer = this, StartTime = Time.time, StartPosition = pos, Position = pos, State = GestureRecognitionState.Ready };
        }
        if ((pos - m_Gesture.StartPosition).magnitude < MoveTolerance) return;
        m_Gesture.Position = pos;
        m_Gesture.DeltaMove = pos - m_Gesture.StartPosition;
        m_Last = pos;
        m_Gesture.State = GestureRecognitionState.Started;
        RaiseEvent(m_Gesture);
    }

    void End(Vector2 pos)
    {
        m_Gesture.DeltaMove = pos - m_Last;
        m_Gesture.Position = pos;
        m_Gesture.State = GestureRecognitionState.Ended;
        m_Tracking = false;
        RaiseEvent(m_Gesture);
        m_Gesture = null;
    }
}
