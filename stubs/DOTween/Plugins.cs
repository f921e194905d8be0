// Stand-in for DOTween (not available on this machine): how Vector3, rotation and Color values are tweened.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening.Plugins
{
    internal sealed class Vector3Plugin : TweenPlugin<Vector3, Vector3, VectorOptions>
    {
        public static readonly Vector3Plugin Instance = new Vector3Plugin();
        public override Vector3 From(TweenerCore<Vector3, Vector3, VectorOptions> t, Vector3 value) { return value; }
        public override Vector3 Add(Vector3 a, Vector3 b) { return a + b; }
        public override Vector3 Sub(Vector3 a, Vector3 b) { return a - b; }
        public override Vector3 Evaluate(TweenerCore<Vector3, Vector3, VectorOptions> t, float eased)
        {
            Vector3 v = eased == 0f ? t.startValue : eased == 1f ? t.endValue : t.startValue + t.changeValue * eased;
            if (t.plugOptions.snapping) v = new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));
            AxisConstraint axis = t.plugOptions.axisConstraint;
            if (axis == AxisConstraint.None) return v;
            Vector3 cur = t.getter();
            if ((axis & AxisConstraint.X) != 0) cur.x = v.x;
            if ((axis & AxisConstraint.Y) != 0) cur.y = v.y;
            if ((axis & AxisConstraint.Z) != 0) cur.z = v.z;
            return cur;
        }
    }

    /// <summary>Rotations tweened as Euler angles; RotateMode.Fast takes the short way round on each axis.</summary>
    internal sealed class QuaternionPlugin : TweenPlugin<Quaternion, Vector3, QuaternionOptions>
    {
        public static readonly QuaternionPlugin Instance = new QuaternionPlugin();
        public override Vector3 From(TweenerCore<Quaternion, Vector3, QuaternionOptions> t, Quaternion value) { return value.eulerAngles; }
        public override Vector3 Add(Vector3 a, Vector3 b) { return a + b; }
        public override Vector3 Sub(Vector3 a, Vector3 b) { return a - b; }
        public override void Prepare(TweenerCore<Quaternion, Vector3, QuaternionOptions> t)
        {
            if (t.plugOptions.rotateMode != RotateMode.Fast || t.isRelative) return;
            Vector3 d = t.endValue - t.startValue;
            t.endValue = t.startValue + new Vector3(Wrap(d.x), Wrap(d.y), Wrap(d.z));
        }
        static float Wrap(float a) { a %= 360f; if (a > 180f) a -= 360f; else if (a < -180f) a += 360f; return a; }
        public override Quaternion Evaluate(TweenerCore<Quaternion, Vector3, QuaternionOptions> t, float eased)
        {
            Vector3 v = eased == 0f ? t.startValue : eased == 1f ? t.endValue : t.startValue + t.changeValue * eased;
            return Quaternion.Euler(v);
        }
    }

    internal sealed class ColorPlugin : TweenPlugin<Color, Color, ColorOptions>
    {
        public static readonly ColorPlugin Instance = new ColorPlugin();
        public override Color From(TweenerCore<Color, Color, ColorOptions> t, Color value) { return value; }
        public override Color Add(Color a, Color b) { return new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a); }
        public override Color Sub(Color a, Color b) { return new Color(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a); }
        public override Color Evaluate(TweenerCore<Color, Color, ColorOptions> t, float eased)
        {
            Color v = eased == 0f ? t.startValue : eased == 1f ? t.endValue : Color.LerpUnclamped(t.startValue, t.endValue, eased);
            if (!t.plugOptions.alphaOnly) return v;
            Color cur = t.getter();
            cur.a = v.a;
            return cur;
        }
    }
}
