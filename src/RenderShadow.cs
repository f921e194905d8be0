using UnityEngine;

/// <summary>
/// Shadow pass run after a camera has rendered (RenderShadowBehaviour forwards the camera's
/// OnPostRender here): the shadow camera draws its view then, so the shadow follows the frame.
/// </summary>
public class RenderShadow
{
    private Camera mShadowCamera;

    public RenderShadow(Camera shadowCamera)
    {
        mShadowCamera = shadowCamera;
    }

    public void OnPostRender()
    {
        // A destroyed or switched-off shadow camera draws nothing.
        if (mShadowCamera != null && mShadowCamera.enabled)
        {
            mShadowCamera.Render();
        }
    }
}
