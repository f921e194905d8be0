// Stand-in for DOTween (not available on this machine): the Transform and Material shortcuts that the
// game starts tweens with, and OnComplete. A tween reads its start value on its first step and runs in
// the stand-in's player loop after the scripts' Update, one step of Time.deltaTime a frame at an even
// pace, ending on the exact end value; it stops when its target is destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        static readonly List<Tweener> s_Live = new List<Tweener>();
        static bool s_Hooked;

        readonly UnityEngine.Object m_Target;
        readonly float m_Duration;
        readonly int m_CreatedFrame;
        readonly Func<Action<float>> m_Start;
        Action<float> m_Apply;
        float m_Elapsed;
        Action m_OnComplete;

        /// <summary>start reads the start value and gives what sets the value at a fraction of the way.</summary>
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> start)
        {
            m_Target = target;
            m_Duration = duration;
            m_Start = start;
            m_CreatedFrame = Time.frameCount;
            if (!s_Hooked)
            {
                s_Hooked = true;
                PlayerLoop.AfterUpdate += StepAll;
                PlayerLoop.OnReset += () => s_Live.Clear();
            }
            s_Live.Add(this);
        }

        public Tweener OnComplete(Action action) { m_OnComplete = action; return this; }

        static void StepAll()
        {
            foreach (Tweener t in s_Live.ToArray())
            {
                if (t.m_CreatedFrame == Time.frameCount || !s_Live.Contains(t)) continue;
                try { t.Step(Time.deltaTime); }
                catch (Exception e) { PlayerLoop.Report(e); }
            }
        }

        void Step(float dt)
        {
            if (!m_Target) { s_Live.Remove(this); return; }
            if (m_Apply == null) m_Apply = m_Start();
            m_Elapsed += dt;
            if (m_Elapsed < m_Duration)
            {
                m_Apply(m_Elapsed / m_Duration);
                return;
            }
            m_Apply(1f);
            s_Live.Remove(this);
            m_OnComplete?.Invoke();
        }
    }

    public static class ShortcutExtensions
    {
        static Vector3 At(Vector3 a, Vector3 b, float f) { return f >= 1f ? b : a + (b - a) * f; }
        static float At(float a, float b, float f) { return f >= 1f ? b : a + (b - a) * f; }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        { return new Tweener(target, duration, () => { Vector3 a = target.position; return f => target.position = At(a, endValue, f); }); }
        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float a = target.position.y;
                return f => { Vector3 p = target.position; p.y = At(a, endValue, f); target.position = p; };
            });
        }
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float a = target.localPosition.y;
                return f => { Vector3 p = target.localPosition; p.y = At(a, endValue, f); target.localPosition = p; };
            });
        }
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        { return new Tweener(target, duration, () => { Vector3 a = target.localScale; return f => target.localScale = At(a, endValue, f); }); }
        public static Tweener DOColor(this Material target, Color endValue, float duration)
        { return new Tweener(target, duration, () => { Color a = target.color; return f => target.color = f >= 1f ? endValue : Color.LerpUnclamped(a, endValue, f); }); }
    }
}

// Named by a using line only.
namespace DG.Tweening.Plugins.Options
{
    internal static class Placeholder { }
}
