// Stand-in for DOTween (DG.Tweening): the shortcut methods that tween transforms, UI graphics and controls.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Plugins.Options
{
    internal struct PathOptions
    {
        public float lookAhead;
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    // Waypoints sampled into a polyline, walked by share of its length (not by waypoint).
    internal class Path
    {
        readonly List<Vector3> m_Points = new List<Vector3>();
        readonly List<float> m_Lengths = new List<float>();

        internal Vector3 Build(Vector3 start, Vector3[] waypoints, PathType type, int resolution)
        {
            var wp = new List<Vector3> { start };
            wp.AddRange(waypoints);
            m_Points.Clear();
            m_Points.Add(start);
            for (int i = 1; i < wp.Count; i++)
            {
                if (type == PathType.Linear) { m_Points.Add(wp[i]); continue; }
                Vector3 p0 = wp[Math.Max(0, i - 2)], p1 = wp[i - 1], p2 = wp[i], p3 = wp[Math.Min(wp.Count - 1, i + 1)];
                for (int k = 1; k <= resolution; k++)
                {
                    float t = (float)k / resolution, t2 = t * t, t3 = t2 * t;
                    m_Points.Add(0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3));
                }
            }
            m_Lengths.Clear();
            float total = 0f;
            m_Lengths.Add(0f);
            for (int i = 1; i < m_Points.Count; i++) { total += Vector3.Distance(m_Points[i - 1], m_Points[i]); m_Lengths.Add(total); }
            return m_Points[m_Points.Count - 1];
        }

        internal Vector3 PointAt(float t)
        {
            if (m_Points.Count == 0) return Vector3.zero;
            float total = m_Lengths[m_Lengths.Count - 1];
            if (total <= 0f || m_Points.Count == 1) return m_Points[m_Points.Count - 1];
            float d = Mathf.Clamp01(t) * total;
            int i = 1;
            while (i < m_Points.Count - 1 && m_Lengths[i] < d) i++;
            float seg = m_Lengths[i] - m_Lengths[i - 1];
            return Vector3.Lerp(m_Points[i - 1], m_Points[i], seg > 0f ? (d - m_Lengths[i - 1]) / seg : 1f);
        }
    }
}

namespace DG.Tweening
{
    using DG.Tweening.Core;
    using DG.Tweening.Plugins.Core.PathCore;
    using DG.Tweening.Plugins.Options;

    // A position tween along waypoints that starts from where the object is when the tween starts.
    public sealed class PathTweener : TweenerCore<Vector3>
    {
        readonly Path m_Path = new Path();
        internal PathOptions options = new PathOptions { lookAhead = -1f };
        internal Action<Vector3> look;

        /// <summary>
        /// DOPath returns this class here, where DOTween returns a TweenerCore&lt;Vector3, Path,
        /// PathOptions&gt;, so code that expects that type will not match.
        /// </summary>
        internal PathTweener(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3[] waypoints, float duration, PathType type, int resolution)
            : base(getter, setter, Vector3.zero, duration, null)
        {
            onStartup = t => endValue = m_Path.Build(t.startValue, waypoints, type, Math.Max(1, resolution));
        }

        internal override void ApplyEased(float t)
        {
            var p = m_Path.PointAt(t);
            setter(p);
            if (look == null || options.lookAhead < 0f) return;
            var dir = m_Path.PointAt(Mathf.Min(1f, t + Mathf.Max(options.lookAhead, 0.01f))) - p;
            if (dir.sqrMagnitude < 1e-8f) dir = p - m_Path.PointAt(Mathf.Max(0f, t - 0.01f));
            if (dir.sqrMagnitude > 1e-8f) look(dir);
        }

        public PathTweener SetLookAt(float lookAhead) { options.lookAhead = lookAhead; return this; }
    }

    public static class ShortcutExtensions
    {
        static T Target<T>(T t, object target) where T : Tween { t.target = target; return t; }

        static TweenerCore<float> Axis(Component c, Func<Vector3> get, Action<Vector3> set, int axis, float end, float duration, bool snapping) =>
            Target(DOTween.To(() => get()[axis], x => { var v = get(); v[axis] = snapping ? Mathf.Round(x) : x; set(v); }, end, duration), c);

        static TweenerCore<Vector3> V3(Component c, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 end, float duration, bool snapping = false) =>
            Target(DOTween.To(get, snapping ? (x => set(new Vector3(Mathf.Round(x.x), Mathf.Round(x.y), Mathf.Round(x.z)))) : set, end, duration), c);

        public static TweenerCore<Vector3> DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) => V3(t, () => t.position, x => t.position = x, endValue, duration, snapping);
        public static TweenerCore<float> DOMoveX(this Transform t, float endValue, float duration, bool snapping = false) => Axis(t, () => t.position, x => t.position = x, 0, endValue, duration, snapping);
        public static TweenerCore<float> DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) => Axis(t, () => t.position, x => t.position = x, 1, endValue, duration, snapping);
        public static TweenerCore<Vector3> DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) => V3(t, () => t.localPosition, x => t.localPosition = x, endValue, duration, snapping);
        public static TweenerCore<float> DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) => Axis(t, () => t.localPosition, x => t.localPosition = x, 0, endValue, duration, snapping);
        public static TweenerCore<float> DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) => Axis(t, () => t.localPosition, x => t.localPosition = x, 1, endValue, duration, snapping);
        public static TweenerCore<float> DOLocalMoveZ(this Transform t, float endValue, float duration, bool snapping = false) => Axis(t, () => t.localPosition, x => t.localPosition = x, 2, endValue, duration, snapping);

        public static TweenerCore<Vector3> DOScale(this Transform t, Vector3 endValue, float duration) => V3(t, () => t.localScale, x => t.localScale = x, endValue, duration);
        public static TweenerCore<Vector3> DOScale(this Transform t, float endValue, float duration) => t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        public static TweenerCore<float> DOScaleX(this Transform t, float endValue, float duration) => Axis(t, () => t.localScale, x => t.localScale = x, 0, endValue, duration, false);
        public static TweenerCore<float> DOScaleZ(this Transform t, float endValue, float duration) => Axis(t, () => t.localScale, x => t.localScale = x, 2, endValue, duration, false);

        static Tweener Rotate(Transform t, Vector3 endValue, float duration, RotateMode mode, bool local)
        {
            Func<Quaternion> get = () => local ? t.localRotation : t.rotation;
            Action<Quaternion> set = q => { if (local) t.localRotation = q; else t.rotation = q; };
            switch (mode)
            {
                case RotateMode.Fast:
                    return Target(new TweenerCore<Quaternion>(() => get(), q => set(q), Quaternion.Euler(endValue), duration, DOTween.LerpQ), t);
                default:
                    return Blend(t, endValue, duration, d => set(get() * Quaternion.Euler(d)));
            }
        }

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => Rotate(t, endValue, duration, mode, false);
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => Rotate(t, endValue, duration, mode, true);
        public static TweenerCore<Quaternion> DORotateQuaternion(this Transform t, Quaternion endValue, float duration) =>
            Target(new TweenerCore<Quaternion>(() => t.rotation, q => t.rotation = q, endValue, duration, DOTween.LerpQ), t);

        public static TweenerCore<Quaternion> DOLookAt(this Transform t, Vector3 towards, float duration)
        {
            var tw = new TweenerCore<Quaternion>(() => t.rotation, q => t.rotation = q, t.rotation, duration, DOTween.LerpQ);
            tw.onStartup = x => { var dir = towards - t.position; if (dir.sqrMagnitude > 0f) x.endValue = Quaternion.LookRotation(dir); };
            return Target(tw, t);
        }

        // "By" tweens add the change of each step, so several of them can act on one value at once.
        static TweenerCore<Vector3> Blend(Component c, Vector3 by, float duration, Action<Vector3> apply)
        {
            Vector3 to = Vector3.zero;
            return Target(DOTween.To(() => to, x => { var diff = x - to; to = x; apply(diff); }, by, duration), c);
        }

        /// <summary>
        /// snapping is ignored here, and so is the snapping of DOBlendableLocalMoveBy below.
        /// DOTween rounds the moved values when snapping is set.
        /// </summary>
        public static Tweener DOBlendableMoveBy(this Transform t, Vector3 byValue, float duration, bool snapping = false) => Blend(t, byValue, duration, d => t.position += d);
        public static Tweener DOBlendableLocalMoveBy(this Transform t, Vector3 byValue, float duration, bool snapping = false) => Blend(t, byValue, duration, d => t.localPosition += d);
        public static Tweener DOBlendableScaleBy(this Transform t, Vector3 byValue, float duration) => Blend(t, byValue, duration, d => t.localScale += d);
        public static Tweener DOBlendableRotateBy(this Transform t, Vector3 byValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Blend(t, byValue, duration, d => t.rotation = mode == RotateMode.LocalAxisAdd ? t.rotation * Quaternion.Euler(d) : Quaternion.Euler(d) * t.rotation);
        public static Tweener DOBlendableLocalRotateBy(this Transform t, Vector3 byValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Blend(t, byValue, duration, d => t.localRotation = mode == RotateMode.LocalAxisAdd ? t.localRotation * Quaternion.Euler(d) : Quaternion.Euler(d) * t.localRotation);

        static PathTweener Path(Transform t, Vector3[] path, float duration, PathType type, int resolution, bool local)
        {
            var tw = local
                ? new PathTweener(() => t.localPosition, x => t.localPosition = x, path, duration, type, resolution) { look = d => t.localRotation = Quaternion.LookRotation(d) }
                : new PathTweener(() => t.position, x => t.position = x, path, duration, type, resolution) { look = d => t.rotation = Quaternion.LookRotation(d) };
            return Target(tw, t);
        }

        /// <summary>
        /// pathMode and gizmoColor take no effect here. In DOTween, pathMode sets how SetLookAt
        /// orients the object, and gizmoColor sets the color of the path drawn in the editor.
        /// </summary>
        public static PathTweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null) =>
            Path(t, path, duration, pathType, resolution, false);
        public static PathTweener DOLocalPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null) =>
            Path(t, path, duration, pathType, resolution, true);

        // Shakes jump between random offsets, vibrato of them a second, shrinking to nothing when fadeOut is set; the value ends where it began.
        static TweenerCore<Vector3> Shake(Transform t, float duration, Vector3 strength, int vibrato, float randomness, bool fadeOut, DOGetter<Vector3> get, DOSetter<Vector3> set)
        {
            var rnd = new System.Random();
            int n = Math.Max(2, (int)(vibrato * duration));
            var offsets = new Vector3[n + 1];
            float spread = Mathf.Clamp01(randomness / 180f);
            for (int i = 0; i < n; i++)
            {
                float k = fadeOut ? 1f - (float)i / n : 1f;
                float sign = i % 2 == 0 ? 1f : -1f;
                Vector3 dir = new Vector3(sign + (float)(rnd.NextDouble() * 2 - 1) * spread, (float)(rnd.NextDouble() * 2 - 1), (float)(rnd.NextDouble() * 2 - 1) * spread);
                offsets[i] = Vector3.Scale(dir.normalized, strength) * k;
            }
            offsets[n] = Vector3.zero;
            var tw = new TweenerCore<Vector3>(get, set, Vector3.zero, duration, (s, e, x) =>
            {
                if (x <= 0f || x >= 1f) return s;
                float f = x * n;
                int i = Math.Min(n - 1, (int)f);
                return s + Vector3.Lerp(offsets[i], offsets[i + 1], f - i);
            });
            return Target(tw.SetEase(Ease.Linear), t);
        }

        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true) =>
            t.DOShakePosition(duration, new Vector3(strength, strength, strength), vibrato, randomness, snapping, fadeOut);
        /// <summary>
        /// snapping is passed in but never reaches Shake, so it is ignored here. DOTween rounds the
        /// shaken values to whole numbers when snapping is set.
        /// </summary>
        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true) =>
            Shake(t, duration, strength, vibrato, randomness, fadeOut, () => t.localPosition, x => t.localPosition = x);
        public static Tweener DOShakeRotation(this Transform t, float duration, float strength = 90f, int vibrato = 10, float randomness = 90f, bool fadeOut = true) =>
            t.DOShakeRotation(duration, new Vector3(strength, strength, strength), vibrato, randomness, fadeOut);
        public static Tweener DOShakeRotation(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true) =>
            Shake(t, duration, strength, vibrato, randomness, fadeOut, () => t.localEulerAngles, x => t.localRotation = Quaternion.Euler(x));

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        public static TweenerCore<Vector2> DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            Target(new TweenerCore<Vector2>(() => target.sizeDelta, x => target.sizeDelta = snapping ? new Vector2(Mathf.Round(x.x), Mathf.Round(x.y)) : x, endValue, duration, DOTween.LerpV2), target);

        public static TweenerCore<float> DOFade(this Graphic target, float endValue, float duration) =>
            Target(DOTween.To(() => target.color.a, a => { var c = target.color; c.a = a; target.color = c; }, endValue, duration), target);
        public static TweenerCore<float> DOFillAmount(this Image target, float endValue, float duration) =>
            Target(DOTween.To(() => target.fillAmount, x => target.fillAmount = x, Mathf.Clamp01(endValue), duration), target);
        public static TweenerCore<float> DOValue(this Slider target, float endValue, float duration, bool snapping = false) =>
            Target(DOTween.To(() => target.value, x => target.value = snapping ? Mathf.Round(x) : x, endValue, duration), target);
        public static TweenerCore<float> DOHorizontalNormalizedPos(this ScrollRect target, float endValue, float duration, bool snapping = false) =>
            Target(DOTween.To(() => target.horizontalNormalizedPosition, x => target.horizontalNormalizedPosition = snapping ? Mathf.Round(x) : x, endValue, duration), target);
    }
}
