/*
 * Wraps the Camera on its GameObject; Init caches that Camera and resets it to the world origin
 * with no rotation.
 */
using UnityEngine;

public class LocalCamera : MonoBehaviour
{
    protected Camera mCamera = null;

    public Camera pCamera
    {
        get { return mCamera; }
    }

    public void Init()
    {
        // camera
        mCamera = transform.GetComponent<Camera>();
        mCamera.transform.position = Vector3.zero;
        mCamera.transform.rotation = Quaternion.identity;
    }
}
