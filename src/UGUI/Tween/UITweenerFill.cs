using UnityEngine.UI;
using UnityEngine;

namespace UGUI
{
    /// <summary>
    /// Fills a UI image from one amount to another.
    /// </summary>
    public class UITweenerFill : UITweenerBase
    {
        public float from;
        public float to = 1f;

        protected override void OnUpdate(float factor)
        {
            Image image = GetComponent<Image>();
            if (image != null)
            {
                image.fillAmount = Mathf.Lerp(from, to, factor);
            }
        }
    }
}
