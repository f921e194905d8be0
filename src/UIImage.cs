using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An image of the CM UI; image is the Image it shows.
/// </summary>
public class UIImage : UIElement
{
    private Image mImage;

    public Image image
    {
        get
        {
            if (mImage == null)
            {
                mImage = GetComponent<Image>();
            }
            return mImage;
        }
    }

    public RectTransform rectTransform
    {
        get { return image.rectTransform; }
    }

    public void SetSprit(Sprite sprite)
    {
        image.sprite = sprite;
    }
}
