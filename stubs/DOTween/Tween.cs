// Stand-in for DOTween (not available on this machine): tweens run by the stand-in's player loop, one
// step of Time.deltaTime (or the unscaled one) a frame, ending on the exact end value.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public abstract class Tween
    {
        public object id;
        public object target;
        public float timeScale = 1f;
        public TweenCallback onPlay, onPause, onUpdate, onStepComplete, onComplete, onKill;
        internal TweenCallback onStart;

        internal float duration, delay, position, delayElapsed;
        internal int loops = 1, completedLoops;
        internal LoopType loopType = DOTween.defaultLoopType;
        internal Ease easeType = DOTween.defaultEaseType;
        internal bool isRelative, autoKill = DOTween.defaultAutoKill, isIndependentUpdate;
        internal bool active = true, isPlaying = true, isComplete, startupDone, delayComplete;
        internal int createdFrame;

        internal abstract void Startup();
        internal abstract void ApplyAt(float eased);
        internal virtual void Increment() { }

        /// <summary>One frame of time: delay, start-up, loops, the new value and the callbacks.</summary>
        internal void Advance(float dt)
        {
            if (!active || !isPlaying || isComplete) return;
            if (target is UnityEngine.Object o && !o) { TweenManager.Kill(this, false); return; }
            dt *= timeScale;
            if (!delayComplete)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return;
                dt = delayElapsed - delay;
                delayComplete = true;
            }
            if (!startupDone)
            {
                startupDone = true;
                Startup();
                Fire(onStart);
                if (!active) return;
            }
            position += dt;
            while (duration <= 0f || position >= duration)
            {
                completedLoops++;
                if (loops >= 0 && completedLoops >= loops) { Finish(); return; }
                position = duration <= 0f ? 0f : position - duration;
                if (loopType == LoopType.Incremental) Increment();
                Fire(onStepComplete);
                if (!active) return;
                if (duration <= 0f) break;
            }
            ApplyPosition();
            Fire(onUpdate);
        }

        void ApplyPosition()
        {
            float p = duration <= 0f ? 1f : position / duration;
            if (loopType == LoopType.Yoyo && completedLoops % 2 == 1) p = 1f - p;
            ApplyAt(EaseCurve.Evaluate(easeType, p));
        }

        /// <summary>Goes to the end of the last loop, with its exact value, and fires the end callbacks.</summary>
        internal void Finish()
        {
            if (!startupDone) { startupDone = true; delayComplete = true; Startup(); Fire(onStart); }
            if (loops > 0) completedLoops = loops;
            position = duration;
            bool back = loopType == LoopType.Yoyo && loops > 0 && loops % 2 == 0;
            ApplyAt(back ? 0f : 1f);
            isComplete = true;
            isPlaying = false;
            Fire(onUpdate);
            Fire(onStepComplete);
            Fire(onComplete);
            if (autoKill) TweenManager.Kill(this, false);
        }

        internal void Rewind()
        {
            position = 0f; delayElapsed = 0f; completedLoops = 0;
            delayComplete = delay <= 0f;
            isComplete = false;
            if (startupDone) ApplyAt(0f);
        }

        internal static void Fire(TweenCallback callback)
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

    /// <summary>How a kind of value is read, added and interpolated.</summary>
    internal abstract class TweenPlugin<T1, T2, TPlugOptions> where TPlugOptions : struct, IPlugOptions
    {
        public abstract T2 From(TweenerCore<T1, T2, TPlugOptions> t, T1 value);
        public abstract T2 Add(T2 a, T2 b);
        public abstract T2 Sub(T2 a, T2 b);
        public virtual void Prepare(TweenerCore<T1, T2, TPlugOptions> t) { }
        /// <summary>The value at an eased fraction; 0 and 1 give the exact start and end values.</summary>
        public abstract T1 Evaluate(TweenerCore<T1, T2, TPlugOptions> t, float eased);
    }

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct, IPlugOptions
    {
        public T2 startValue, endValue, changeValue;
        public TPlugOptions plugOptions;
        public DOGetter<T1> getter;
        public DOSetter<T1> setter;
        internal TweenPlugin<T1, T2, TPlugOptions> plugin;

        internal override void Startup()
        {
            startValue = plugin.From(this, getter());
            if (isRelative) endValue = plugin.Add(startValue, endValue);
            plugin.Prepare(this);
            changeValue = plugin.Sub(endValue, startValue);
        }
        internal override void ApplyAt(float eased) { setter(plugin.Evaluate(this, eased)); }
        internal override void Increment()
        {
            startValue = plugin.Add(startValue, changeValue);
            endValue = plugin.Add(endValue, changeValue);
        }
    }

    /// <summary>Keeps the live tweens and advances them once a frame, after the scripts' Update.</summary>
    internal static class TweenManager
    {
        static readonly List<Tween> s_Tweens = new List<Tween>();
        static bool s_Hooked;

        public static IEnumerable<Tween> All { get { return s_Tweens.ToArray(); } }

        public static void Add(Tween t)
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
                try { t.Advance(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime); }
                catch (Exception e) { PlayerLoop.Report(e); }
            }
        }

        public static void Kill(Tween t, bool complete)
        {
            if (!t.active) return;
            if (complete && !t.isComplete) { bool keep = t.autoKill; t.autoKill = false; t.Finish(); t.autoKill = keep; }
            t.active = false;
            t.isPlaying = false;
            s_Tweens.Remove(t);
            Tween.Fire(t.onKill);
        }

        public static TweenerCore<T1, T2, TP> Create<T1, T2, TP>(TweenPlugin<T1, T2, TP> plugin, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration, object target)
            where TP : struct, IPlugOptions
        {
            var t = new TweenerCore<T1, T2, TP> { plugin = plugin, getter = getter, setter = setter, endValue = endValue, duration = duration, target = target };
            t.plugOptions.Reset();
            Add(t);
            return t;
        }
    }
}
