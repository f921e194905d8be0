// Stand-in for FingerGestures (not available on this machine): finger down / up detectors that read the
// touches each frame and send their message (OnFingerDown / OnFingerUp) to MessageTarget.
using System;
using UnityEngine;

public abstract class FingerEventDetector : MonoBehaviour
{
    [NonSerialized] public GameObject MessageTarget;

    protected abstract string MessageName { get; }
    protected abstract bool Sends(TouchPhase phase);

    void Update()
    {
        foreach (Touch t in Input.touches)
            if (Sends(t.phase) && MessageTarget != null) MessageTarget.SendMessage(MessageName, null, SendMessageOptions.DontRequireReceiver);
    }
}

public class FingerDownDetector : FingerEventDetector
{
    protected override string MessageName { get { return "OnFingerDown"; } }
    protected override bool Sends(TouchPhase phase) { return phase == TouchPhase.Began; }
}

public class FingerUpDetector : FingerEventDetector
{
    protected override string MessageName { get { return "OnFingerUp"; } }
    protected override bool Sends(TouchPhase phase) { return phase == TouchPhase.Ended || phase == TouchPhase.Canceled; }
}
