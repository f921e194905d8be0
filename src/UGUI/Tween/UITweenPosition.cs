/*
 * Moves an object by linear interpolation between from and to as the factor runs, e.g. factor 0.5
 * from (0,0,0) to (100,0,0) gives (50,0,0). OnUpdate writes anchoredPosition3D when the object has
 * a RectTransform and localPosition otherwise. Begin applies factor 0 at once, so the object jumps
 * to from before the first update.
 */
using UnityEngine;

namespace UGUI
{
    /// <summary>
    /// Moves a UI object from one position to another (its anchored position on a canvas).
    /// </summary>
    public class UITweenPosition : UITweenerBase
    {
        public Vector3 from;
        public Vector3 to;

        protected override void OnUpdate(float factor)
        {
            Vector3 pos = Vector3.Lerp(from, to, factor);
            RectTransform rt = transform as RectTransform;
            if (rt != null)
            {
                rt.anchoredPosition3D = pos;
            }
            else
            {
                transform.localPosition = pos;
            }
        }

        public static UITweenPosition Begin(GameObject go, float duration, Vector3 from, Vector3 to)
        {
            UITweenPosition tween = Begin<UITweenPosition>(go, duration);
            tween.from = from;
            tween.to = to;
            tween.OnUpdate(0);
            return tween;
        }
    }
}
