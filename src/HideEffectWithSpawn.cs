/*
 * Counts how long the object has been active. Once hideTime seconds have passed, it hands the
 * object to GameSpawnManager.DespawnEffect and can detach it from its parent. OnEnable zeroes the
 * counter, so each reuse waits the full time again.
 */
using UnityEngine;

//在特定时间内隐藏特效
public class HideEffectWithSpawn : MonoBehaviour {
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
            // With hideTime 1 at 60 fps this fires after about 60 frames.
            if (m_fCurHideTime >= hideTime)
            {
                m_fCurHideTime = 0;
                if (GameSpawnManager.Instance != null)
                {
                    GameSpawnManager.Instance.DespawnEffect(this.gameObject);
                }
                if (isOutParent)
                {
                    this.transform.parent = null;
                }
            }
        }
    }
}
