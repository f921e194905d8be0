// Stand-in for DOTween (not available on this machine): the OnComplete setting of a tween, and the
// Transform / Material shortcuts that start tweens.
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static TweenerCore<Vector3, Vector3, VectorOptions> Vec(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 end, float duration, AxisConstraint axis)
        {
            var t = TweenManager.Create(Vector3Plugin.Instance, getter, setter, end, duration, target);
            t.plugOptions.axisConstraint = axis;
            return t;
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration)
        { return Vec(target, () => target.position, x => target.position = x, endValue, duration, AxisConstraint.None); }
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration)
        { return Vec(target, () => target.position, x => target.position = x, new Vector3(0f, endValue, 0f), duration, AxisConstraint.Y); }
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration)
        { return Vec(target, () => target.localPosition, x => target.localPosition = x, new Vector3(0f, endValue, 0f), duration, AxisConstraint.Y); }
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        { return Vec(target, () => target.localScale, x => target.localScale = x, endValue, duration, AxisConstraint.None); }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Material target, Color endValue, float duration)
        { return TweenManager.Create(ColorPlugin.Instance, () => target.color, x => target.color = x, endValue, duration, target); }
    }
}
