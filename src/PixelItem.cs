using UnityEngine;

/// <summary>
/// One pooled pixel cell (prefab "2D/CreatePixel"); CreatePixel hands them out and takes them back.
/// </summary>
public class PixelItem : MonoBehaviour
{
    //开关碰撞
    public void ActiveCol(bool _b)
    {
        GetComponent<Collider>().enabled = _b;
    }

    //回收
    public void Recycle()
    {
        ActiveCol(false);
        gameObject.SetActive(false);
    }
}
