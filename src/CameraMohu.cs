using UnityEngine;

/// <summary>
/// Forwards the camera's post-render call to whatever RenderShadow was last set; does nothing until
/// one is set.
/// </summary>
public class RenderShadowBehaviour : MonoBehaviour
{
    private RenderShadow mRenderShadow;
    
    public void SetRenderShadow(RenderShadow rs)
    {
        mRenderShadow = rs;
    }
    
    public void OnPostRender()
    {
        if (mRenderShadow == null)
        {
            return ;    
        }
        mRenderShadow.OnPostRender();
    }
}

public class CameraMohu : MonoBehaviour
{

    public Shader blurShader;
    private Material blurMat;

    //径向模糊中部清晰度
    public float _fSampleDist = 1f;
    //径向模糊采样点
    private float _fSampleStrength = 0.8f;
    // Use this for initialization
    void Start()
    {
        // The material is only built in Start, so OnRenderImage relies on Start having run with
        // blurShader assigned.
        blurMat = new Material(blurShader);
    }

    //执行图片特效函数
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        // A sample distance of exactly zero skips the effect: the source passes through unblurred.
        if (_fSampleDist == 0)
        {
            Graphics.Blit(source, destination);
            return;
        }
        //传值
        blurMat.SetFloat("_fSampleDist", _fSampleDist);
        blurMat.SetFloat("_fSampleStrength", _fSampleStrength);
        Graphics.Blit(source, destination, blurMat);
    }
}
