using UnityEngine;

/// <summary>
/// 特效缩放: scales an effect from the size it was made with, so it grows with the car showing it.
/// </summary>
public class EffectScaler : MonoBehaviour
{
    private Vector3 m_initScale;

    void Awake()
    {
        m_initScale = transform.localScale;
    }

    public void SetScaler(float _scaler)
    {
        transform.localScale = m_initScale * _scaler;
    }
}
