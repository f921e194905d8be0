// Stand-in for FingerGestures (not available on this machine): the drag recognizer, which follows the
// touches each frame and sends OnDrag (Started / Updated / Ended) to EventMessageTarget: one finger that
// moves drags.
using System;
using System.Linq;
using UnityEngine;

public enum ContinuousGesturePhase { Started, Updated, Ended }

public class DragGesture
{
    public ContinuousGesturePhase Phase;
    public Vector2 Position;
}

public class DragRecognizer : MonoBehaviour
{
    [NonSerialized] public GameObject EventMessageTarget;

    DragGesture m_Gesture;
    bool m_Tracking;
    Vector2 m_Start;

    void Update()
    {
        Touch[] touches = Input.touches;
        bool lifted = touches.Any(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
        Vector2 pos = Vector2.zero;
        foreach (Touch t in touches) pos += t.position;
        if (touches.Length > 0) pos /= touches.Length;

        // One finger drags; a second finger, or the finger lifted, ends the drag.
        if (m_Gesture != null)
        {
            if (touches.Length != 1 || lifted)
            {
                Send(ContinuousGesturePhase.Ended, lifted && touches.Length == 1 ? pos : m_Gesture.Position);
                m_Gesture = null;
                m_Tracking = false;
            }
            else if (pos != m_Gesture.Position) Send(ContinuousGesturePhase.Updated, pos);
            return;
        }
        if (touches.Length != 1 || lifted) { m_Tracking = false; return; }
        if (!m_Tracking) { m_Tracking = true; m_Start = pos; }
        if (pos == m_Start) return;
        m_Gesture = new DragGesture();
        Send(ContinuousGesturePhase.Started, pos);
    }

    void Send(ContinuousGesturePhase phase, Vector2 pos)
    {
        m_Gesture.Phase = phase;
        m_Gesture.Position = pos;
        if (EventMessageTarget != null) EventMessageTarget.SendMessage("OnDrag", m_Gesture, SendMessageOptions.DontRequireReceiver);
    }
}
