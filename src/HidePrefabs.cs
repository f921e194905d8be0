/*
 * Deactivates its own object after it has been active for hideTime seconds, and can optionally
 * detach it from its parent. The timer restarts from zero each time the object is enabled.
 */
using UnityEngine;

public class HidePrefabs : MonoBehaviour {

    private float m_fCurHideTime = 0;

    public bool isOutParent = false;
    public float hideTime = 1f;

    private void OnEnable()
    {
        this.m_fCurHideTime = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (this.gameObject.activeSelf)
        {
            m_fCurHideTime += Time.deltaTime;
            if (m_fCurHideTime >= hideTime)
            {
                m_fCurHideTime = 0;
                // Update stops running after this, but the detach below still happens in the same
                // frame.
                this.gameObject.SetActive(false);
                if (isOutParent)
                {
                    this.transform.parent = null;
                }
            }
        }
    }
}
