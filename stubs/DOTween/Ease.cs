// Stand-in for DOTween (not available on this machine): the easing curve of DOTween's default ease,
// Ease.OutQuad.
using System;

namespace DG.Tweening
{
    internal static class EaseCurve
    {
        /// <summary>The eased fraction for t in [0, 1]; 0 and 1 map exactly onto themselves.</summary>
        public static float Evaluate(float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            return (float)(1 - Math.Pow(1 - (double)t, 2));
        }
    }
}
