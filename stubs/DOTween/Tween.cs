// Stand-in for DOTween (not available on this machine): tweens run by the stand-in's player loop, one
// step of Time.deltaTime a frame, ending on the exact end value.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        public object target;
        public TweenCallback onComplete;

        internal float duration, position;
        internal bool active = true, startupDone;
        internal int createdFrame;

        internal abstract void Startup();
        internal abstract void ApplyAt(float eased);

        /// <summary>One frame of time: start-up, the new value, and at the end the callback.</summary>
        internal void Advance(float dt)
        {
            if (!active) return;
            if (target is UnityEngine.Object o && !o) { TweenManager.Kill(this); return; }
            if (!startupDone)
            {
                startupDone = true;
                Startup();
            }
            position += dt;
            if (duration <= 0f || position >= duration) { Finish(); return; }
            ApplyAt(EaseCurve.Evaluate(position / duration));
        }

        /// <summary>Goes to the end, with its exact value, fires the end callback and kills the tween.</summary>
        void Finish()
        {
            ApplyAt(1f);
            Fire(onComplete);
            TweenManager.Kill(this);
        }

        static void Fire(TweenCallback callback)
        {
            if (callback == null) return;
            try { callback(); }
            catch (Exception e) { PlayerLoop.Report(e); }
        }
    }

    public abstract class Tweener : Tween { }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>How a kind of value is read and interpolated.</summary>
    internal abstract class TweenPlugin<T1, T2, TPlugOptions> where TPlugOptions : struct
    {
        public abstract T2 From(TweenerCore<T1, T2, TPlugOptions> t, T1 value);
        public abstract T2 Sub(T2 a, T2 b);
        /// <summary>The value at an eased fraction; 0 and 1 give the exact start and end values.</summary>
        public abstract T1 Evaluate(TweenerCore<T1, T2, TPlugOptions> t, float eased);
    }

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T2 startValue, endValue, changeValue;
        public TPlugOptions plugOptions;
        public DOGetter<T1> getter;
        public DOSetter<T1> setter;
        internal TweenPlugin<T1, T2, TPlugOptions> plugin;

        internal override void Startup()
        {
            startValue = plugin.From(this, getter());
            changeValue = plugin.Sub(endValue, startValue);
        }
        internal override void ApplyAt(float eased) { setter(plugin.Evaluate(this, eased)); }
    }

    /// <summary>Keeps the live tweens and advances them once a frame, after the scripts' Update.</summary>
    internal static class TweenManager
    {
        static readonly List<Tween> s_Tweens = new List<Tween>();
        static bool s_Hooked;

        static void Add(Tween t)
        {
            if (!s_Hooked)
            {
                s_Hooked = true;
                PlayerLoop.AfterUpdate += Update;
                PlayerLoop.OnReset += () => s_Tweens.Clear();
            }
            t.createdFrame = Time.frameCount;
            s_Tweens.Add(t);
        }

        static void Update()
        {
            foreach (Tween t in s_Tweens.ToArray())
            {
                if (!t.active || t.createdFrame == Time.frameCount) continue;
                try { t.Advance(Time.deltaTime); }
                catch (Exception e) { PlayerLoop.Report(e); }
            }
        }

        public static void Kill(Tween t)
        {
            if (!t.active) return;
            t.active = false;
            s_Tweens.Remove(t);
        }

        public static TweenerCore<T1, T2, TP> Create<T1, T2, TP>(TweenPlugin<T1, T2, TP> plugin, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration, object target)
            where TP : struct
        {
            var t = new TweenerCore<T1, T2, TP> { plugin = plugin, getter = getter, setter = setter, endValue = endValue, duration = duration, target = target };
            Add(t);
            return t;
        }
    }
}
