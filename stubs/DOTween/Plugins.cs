// Stand-in for DOTween (not available on this machine): how Vector3 and Color values are tweened.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening.Plugins
{
    internal sealed class Vector3Plugin : TweenPlugin<Vector3, Vector3, VectorOptions>
    {
        public static readonly Vector3Plugin Instance = new Vector3Plugin();
        public override Vector3 From(TweenerCore<Vector3, Vector3, VectorOptions> t, Vector3 value) { return value; }
        public override Vector3 Sub(Vector3 a, Vector3 b) { return a - b; }
        public override Vector3 Evaluate(TweenerCore<Vector3, Vector3, VectorOptions> t, float eased)
        {
            Vector3 v = eased == 0f ? t.startValue : eased == 1f ? t.endValue : t.startValue + t.changeValue * eased;
            if (t.plugOptions.axisConstraint == AxisConstraint.None) return v;
            Vector3 cur = t.getter();
            cur.y = v.y;
            return cur;
        }
    }

    internal sealed class ColorPlugin : TweenPlugin<Color, Color, ColorOptions>
    {
        public static readonly ColorPlugin Instance = new ColorPlugin();
        public override Color From(TweenerCore<Color, Color, ColorOptions> t, Color value) { return value; }
        public override Color Sub(Color a, Color b) { return new Color(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a); }
        public override Color Evaluate(TweenerCore<Color, Color, ColorOptions> t, float eased)
        {
            return eased == 0f ? t.startValue : eased == 1f ? t.endValue : Color.LerpUnclamped(t.startValue, t.endValue, eased);
        }
    }
}
