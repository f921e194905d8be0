using UnityEngine;
using UnityEngine.UI;

namespace UGUI
{
    /// <summary>
    /// Fades the colour of a UI graphic from one colour to another.
    /// </summary>
    public class UITweenColor : UITweenerBase
    {
        public Color from = Color.white;
        public Color to = Color.white;

        protected override void OnUpdate(float factor)
        {
            Graphic graphic = GetComponent<Graphic>();
            if (graphic != null)
            {
                graphic.color = Color.Lerp(from, to, factor);
            }
        }
    }
}
