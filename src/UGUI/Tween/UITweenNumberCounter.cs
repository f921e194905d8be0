using UnityEngine;
using UnityEngine.UI;

namespace UGUI
{
    /// <summary>
    /// Counts the number of a UI text from what it shows up (or down) to a target.
    /// </summary>
    public class UITweenNumberCounter : UITweenerBase
    {
        public uint from;
        public uint to;

        protected override void OnUpdate(float factor)
        {
            GetComponent<Text>().text = ((uint)Mathf.Round(Mathf.Lerp(from, to, factor))).ToString();
        }

        /// <summary>
        /// Starts from the number the text shows (0 when it shows none).
        /// </summary>
        public static UITweenNumberCounter Begin(GameObject go, float duration, uint to)
        {
            uint from;
            uint.TryParse(go.GetComponent<Text>().text, out from);
            UITweenNumberCounter tween = Begin<UITweenNumberCounter>(go, duration);
            tween.from = from;
            tween.to = to;
            return tween;
        }
    }
}
