// Stand-in for DOTween (DG.Tweening): the DOTween entry points and the settings and control methods of tweens.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    using DG.Tweening.Core;
    using DG.Tweening.Core.Enums;

    public static class DOTween
    {
        internal static float LerpF(float a, float b, float t) => a + (b - a) * t;
        internal static int LerpI(int a, int b, float t) => (int)System.Math.Round(a + (b - a) * (double)t);
        internal static Vector2 LerpV2(Vector2 a, Vector2 b, float t) => Vector2.LerpUnclamped(a, b, t);
        internal static Vector3 LerpV3(Vector3 a, Vector3 b, float t) => Vector3.LerpUnclamped(a, b, t);
        internal static Quaternion LerpQ(Quaternion a, Quaternion b, float t) => Quaternion.SlerpUnclamped(a, b, t);

        public static TweenerCore<float> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            new TweenerCore<float>(getter, setter, endValue, duration, LerpF);
        public static TweenerCore<int> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) =>
            new TweenerCore<int>(getter, setter, endValue, duration, LerpI);
        public static TweenerCore<Vector3> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            new TweenerCore<Vector3>(getter, setter, endValue, duration, LerpV3);

        public static Sequence Sequence() => new Sequence();

        static List<Tween> Matching(object targetOrId)
        {
            var list = new List<Tween>();
            foreach (var t in TweenManager.Active)
                if (!t.killed && (Equals(t.id, targetOrId) || Equals(t.target, targetOrId))) list.Add(t);
            return list;
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            var list = Matching(targetOrId);
            foreach (var t in list) t.Kill(complete);
            return list.Count;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.easeType = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loopType = loopType; return t.SetLoops(loops); }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        internal static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.timeSource = isIndependentUpdate ? TimeSource.Unscaled : TimeSource.Scaled; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T From<T>(this T t) where T : Tweener { t.SetFrom(); return t; }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// Here Play also turns a backwards tween forwards. DOTween's Play keeps the direction, and
        /// PlayForward is the call that turns it.
        /// </summary>
        public static T Play<T>(this T t) where T : Tween { if (!t.killed) { t.isBackwards = false; t.isPlaying = true; } return t; }
        public static T Pause<T>(this T t) where T : Tween { t.isPlaying = false; return t; }
        public static void PlayBackwards(this Tween t) { if (!t.killed) { t.isBackwards = true; t.isPlaying = true; } }

        /// <summary>
        /// Restart is internal and takes no parameters here, and it always replays the delay.
        /// DOTween's Restart is public and takes includeDelay.
        /// </summary>
        internal static void Restart(this Tween t)
        {
            if (t.killed) return;
            t.ResetToStart();
            t.isBackwards = false;
            t.isPlaying = true;
        }
    }
}
