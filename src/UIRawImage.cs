using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A raw image of the CM UI, showing a texture such as a model's render.
/// </summary>
public class UIRawImage : UIElement
{
    private RawImage mRawImage;

    public RawImage rawImage
    {
        get
        {
            if (mRawImage == null)
            {
                mRawImage = GetComponent<RawImage>();
            }
            return mRawImage;
        }
    }

    public void SetTexture(Texture texture)
    {
        rawImage.texture = texture;
    }
}
