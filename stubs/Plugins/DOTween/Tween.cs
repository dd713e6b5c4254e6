// Stand-in for DOTween (DG.Tweening): tweens, tweeners and sequences that move values over the engine's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Core.Enums
{
    internal enum TimeSource { Scaled, Unscaled }
}

namespace DG.Tweening
{
    using DG.Tweening.Core;
    using DG.Tweening.Core.Enums;

    public delegate void TweenCallback();

    /// <summary>
    /// Only these eases exist here. DOTween also has others, such as the InOut forms, the Elastic
    /// eases and InBounce.
    /// </summary>
    public enum Ease { Linear, InSine, InQuad, OutQuad, OutCubic, InQuart, InQuint, InExpo, OutExpo, InBack, OutBack, OutBounce }
    public enum LoopType { Restart, Yoyo }
    /// <summary>
    /// Only Fast and LocalAxisAdd exist here. DOTween's RotateMode also has FastBeyond360 and
    /// WorldAxisAdd.
    /// </summary>
    public enum RotateMode { Fast, LocalAxisAdd }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Full3D }

    public abstract class Tween
    {
        public object id;
        public object target;
        /// <summary>
        /// Only these three callbacks exist here. DOTween tweens also have onStart, onKill,
        /// onPause, onRewind and onStepComplete, so here nothing is called on kill or at the end of
        /// each loop.
        /// </summary>
        public TweenCallback onPlay;
        public TweenCallback onUpdate;
        public TweenCallback onComplete;

        internal float delay, duration, delayElapsed, position;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease easeType = Ease.OutQuad;
        internal TimeSource timeSource;
        internal bool autoKill = true, isPlaying = true, isBackwards, started, played, killed, completed;
        internal Sequence owner;

        internal Tween() { TweenManager.Add(this); }

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

        internal bool IsActive() => !killed;

        protected virtual void Startup() { }
        internal abstract void ApplyEased(float t);

        // Advances a tween that runs on its own (not inside a sequence).
        internal void Update(float dt)
        {
            if (killed || !isPlaying) return;
            if (target is UnityEngine.Object o && o == null) { Kill(); return; }
            if (!isBackwards && delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return;
                dt = delayElapsed - delay;
                delayElapsed = delay;
            }
            Goto(position + (isBackwards ? -dt : dt));
        }

        internal void Goto(float to)
        {
            if (killed) return;
            if (!started) { started = true; Startup(); }
            if (!played) { played = true; onPlay?.Invoke(); }
            float full = FullDuration;
            position = Mathf.Clamp(to, 0f, full);
            Apply(position);
            onUpdate?.Invoke();
            if (!isBackwards && position >= full)
            {
                if (completed) return;
                completed = true;
                isPlaying = false;
                onComplete?.Invoke();
                if (autoKill && owner == null) Kill();
            }
            else if (isBackwards && position <= 0f) isPlaying = false;
            else completed = false;
        }

        void Apply(float pos)
        {
            if (duration <= 0f) { ApplyEased(1f); return; }
            int loop = (int)(pos / duration);
            float local = pos - loop * duration;
            if (loops > 0 && loop >= loops) { loop = loops - 1; local = duration; }
            float t = local / duration;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1f - t;
            ApplyEased(EaseValue(easeType, t));
        }

        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete && !float.IsInfinity(FullDuration)) { isBackwards = false; Goto(FullDuration); }
            killed = true;
            isPlaying = false;
            (this as Sequence)?.KillChildren();
        }

        internal void ResetToStart()
        {
            position = 0f;
            delayElapsed = 0f;
            completed = false;
            if (started) Apply(0f);
        }

        internal static float EaseValue(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.InSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.OutCubic: return 1f - Mathf.Pow(1f - t, 3f);
                case Ease.InQuart: return t * t * t * t;
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.InExpo: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * t - 10f);
                case Ease.OutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
                case Ease.InBack: return (s + 1f) * t * t * t - s * t * t;
                case Ease.OutBack: { float u = t - 1f; return 1f + (s + 1f) * u * u * u + s * u * u; }
                case Ease.OutBounce:
                    {
                        const float n = 7.5625f, d = 2.75f;
                        if (t < 1f / d) return n * t * t;
                        if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
                        if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
                        t -= 2.625f / d; return n * t * t + 0.984375f;
                    }
                default: return t;
            }
        }
    }

    public abstract class Tweener : Tween
    {
        public abstract Tweener ChangeStartValue(object newStartValue, float newDuration = -1f);
        internal abstract void SetFrom();
    }

    // A tweener over one value reached through a getter and a setter.
    public class TweenerCore<T> : Tweener
    {
        internal readonly DOGetter<T> getter;
        internal readonly DOSetter<T> setter;
        internal T startValue, endValue;
        internal readonly Func<T, T, float, T> lerp;
        internal Action<TweenerCore<T>> onStartup;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
        }

        protected override void Startup()
        {
            startValue = getter();
            onStartup?.Invoke(this);
        }

        internal override void ApplyEased(float t) => setter(lerp(startValue, endValue, t));

        public override Tweener ChangeStartValue(object newStartValue, float newDuration = -1f)
        {
            started = true;
            startValue = (T)newStartValue;
            if (newDuration > 0f) duration = newDuration;
            ResetToStart();
            return this;
        }

        // From: the value jumps to the end value now and tweens back to where it was.
        internal override void SetFrom()
        {
            if (!started) { started = true; startValue = getter(); onStartup?.Invoke(this); }
            T current = startValue;
            startValue = endValue;
            endValue = current;
            setter(startValue);
        }
    }

    /// <summary>
    /// Only Append, Join, Insert, AppendCallback and AppendInterval build a sequence here. DOTween
    /// also has Prepend, PrependInterval, InsertCallback and more.
    /// </summary>
    public sealed class Sequence : Tween
    {
        struct Item { public float at; public Tween tween; public TweenCallback callback; }

        readonly List<Item> m_Items = new List<Item>();
        float m_LastAt, m_Prev = -1f;
        int m_LastLoop;

        internal Sequence() { easeType = Ease.Linear; }

        internal void Add(float at, Tween t)
        {
            if (t == null) return;
            TweenManager.Remove(t);
            t.owner = this;
            t.isPlaying = true;
            m_Items.Add(new Item { at = at, tween = t });
            duration = Mathf.Max(duration, at + t.delay + (float.IsInfinity(t.FullDuration) ? 0f : t.FullDuration));
        }

        internal void AddCallback(float at, TweenCallback cb)
        {
            m_Items.Add(new Item { at = at, callback = cb });
            duration = Mathf.Max(duration, at);
        }

        // Join places a tween where the last tween, callback or interval went in.
        public Sequence Append(Tween t) { m_LastAt = duration; Add(duration, t); return this; }
        public Sequence Join(Tween t) { Add(m_LastAt, t); return this; }
        public Sequence Insert(float atPosition, Tween t) { m_LastAt = atPosition; Add(atPosition, t); return this; }
        public Sequence AppendCallback(TweenCallback callback) { m_LastAt = duration; AddCallback(duration, callback); return this; }
        public Sequence AppendInterval(float interval) { m_LastAt = duration; duration += interval; return this; }

        internal override void ApplyEased(float t)
        {
            int loop = duration > 0f ? (int)(position / duration) : 0;
            if (loops > 0) loop = Math.Min(loop, loops - 1);
            if (loop != m_LastLoop) { m_LastLoop = loop; m_Prev = -1f; foreach (var i in m_Items) i.tween?.ResetToStart(); }
            float now = t * duration;
            foreach (var i in m_Items.ToArray())
            {
                if (i.callback != null)
                {
                    if (m_Prev < i.at && i.at <= now) i.callback();
                    continue;
                }
                float local = now - i.at - i.tween.delay;
                if (local < 0f && !i.tween.started) continue;
                i.tween.Goto(Mathf.Max(0f, local));
            }
            m_Prev = now;
        }

        internal void KillChildren()
        {
            foreach (var i in m_Items) i.tween?.Kill();
        }
    }

    static class TweenManager
    {
        static readonly List<Tween> s_Active = new List<Tween>();
        static Driver s_Driver;

        sealed class Driver : MonoBehaviour
        {
            /// <summary>
            /// Every tween advances in this Update, by scaled or unscaled time. DOTween can also
            /// run tweens in LateUpdate or FixedUpdate, or only when they are updated by hand.
            /// </summary>
            void Update() => TweenManager.Update(Time.deltaTime, Time.unscaledDeltaTime);
        }

        internal static void Add(Tween t)
        {
            s_Active.Add(t);
            if (s_Driver == null)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                s_Driver = go.AddComponent<Driver>();
            }
        }

        internal static void Remove(Tween t) => s_Active.Remove(t);

        internal static List<Tween> Active => s_Active;

        static void Update(float dt, float udt)
        {
            foreach (var t in s_Active.ToArray())
            {
                if (t.killed) continue;
                try { t.Update(t.timeSource == TimeSource.Unscaled ? udt : dt); }
                catch (Exception e) { Debug.LogException(e); t.Kill(); }
            }
            s_Active.RemoveAll(t => t.killed);
        }
    }
}
