/// <summary>
/// Shadow pass run after a camera has rendered: RenderShadowBehaviour forwards the camera's
/// OnPostRender here. Nothing in the project makes one or hands one to it, so the pass holds no
/// shadow camera and draws nothing.
/// </summary>
public class RenderShadow
{
    public void OnPostRender()
    {
    }
}
