/*
 * Relays finger down, finger up and drag detection from detector components on this object to a
 * chosen GameObject. Init must run before the Set methods, because they write through the fields
 * that Init fills.
 */
using UnityEngine;

public class InputFingerEvent : MonoBehaviour
{
    private FingerDownDetector m_fingerDown;
    private FingerUpDetector m_fingerUp;
    private DragRecognizer m_fingerDrag;
    public InputFingerEvent()
    {

    }
    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    public void Init()
    {
        m_fingerDown = GetComponent<FingerDownDetector>();
        m_fingerUp = GetComponent<FingerUpDetector>();
        m_fingerDrag = GetComponent<DragRecognizer>();
    }

    public void SetFingerDown(GameObject _obj)
    {
        m_fingerDown.MessageTarget = _obj;
    }

    public void SetFingerUp(GameObject _obj)
    {
        m_fingerUp.MessageTarget = _obj;
    }

    public void SetFingerDrag(GameObject _obj)
    {
        m_fingerDrag.EventMessageTarget = _obj;
    }
}
