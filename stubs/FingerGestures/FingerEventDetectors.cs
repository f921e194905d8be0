// Stand-in for FingerGestures (not available on this machine): finger down / up detectors that read the
// touches each frame and raise their event and message (OnFingerDown / OnFingerUp) to MessageTarget.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class FingerEvent
{
    public FingerEventDetector Detector;
    public string Name;
    public int FingerIndex;
    public Vector2 Position;
    public GameObject Selection;
}

public class FingerDownEvent : FingerEvent { }

public class FingerUpEvent : FingerEvent
{
    public float TimeHeldDown;
}

public delegate void FingerEventHandler<T>(T eventData) where T : FingerEvent;

public abstract class FingerEventDetector : MonoBehaviour
{
    /// <summary>Only this finger's touches count; -1 for any finger.</summary>
    public int FingerIndexFilter = -1;
    public bool UseSendMessage = true;
    [NonSerialized] public GameObject MessageTarget;

    protected virtual void Awake() { if (MessageTarget == null) MessageTarget = gameObject; }

    protected bool Accepts(Touch t) { return FingerIndexFilter < 0 || FingerIndexFilter == t.fingerId; }

    protected void TrySendMessage(FingerEvent e, string messageName)
    {
        if (UseSendMessage && MessageTarget != null && !string.IsNullOrEmpty(messageName))
            MessageTarget.SendMessage(messageName, e, SendMessageOptions.DontRequireReceiver);
    }
}

public abstract class FingerEventDetector<T> : FingerEventDetector where T : FingerEvent, new()
{
    protected T NewEvent(Touch t, string messageName)
    {
        return new T { Detector = this, Name = messageName, FingerIndex = t.fingerId, Position = t.position };
    }
}

public class FingerDownDetector : FingerEventDetector<FingerDownEvent>
{
    public string MessageName = "OnFingerDown";
    public event FingerEventHandler<FingerDownEvent> OnFingerDown;

    void Update()
    {
        foreach (Touch t in Input.touches)
        {
            if (t.phase != TouchPhase.Began || !Accepts(t)) continue;
            FingerDownEvent e = NewEvent(t, MessageName);
            OnFingerDown?.Invoke(e);
            TrySendMessage(e, MessageName);
        }
    }
}

public class FingerUpDetector : FingerEventDetector<FingerUpEvent>
{
    public string MessageName = "OnFingerUp";
    public event FingerEventHandler<FingerUpEvent> OnFingerUp;
    readonly Dictionary<int, float> m_DownTime = new Dictionary<int, float>();

    void Update()
    {
        foreach (Touch t in Input.touches)
        {
            if (t.phase == TouchPhase.Began) { m_DownTime[t.fingerId] = Time.time; continue; }
            if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled) continue;
            float down = m_DownTime.TryGetValue(t.fingerId, out float d) ? d : Time.time;
            m_DownTime.Remove(t.fingerId);
            if (!Accepts(t)) continue;
            FingerUpEvent e = NewEvent(t, MessageName);
            e.TimeHeldDown = Time.time - down;
            OnFingerUp?.Invoke(e);
            TrySendMessage(e, MessageName);
        }
    }
}
