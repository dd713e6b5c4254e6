// Stand-in for DOTween Pro's components (DOTweenAnimation, DOTweenPath, DOTweenVisualManager) that build their tween from their settings.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public enum AnimationType { None, Move, LocalMove, Rotate, LocalRotate, Scale, Fade }

        public AnimationType animationType;
        public float duration = 1f;
        public float delay;
        public Ease easeType = Ease.OutQuad;
        public int loops = 1;
        public LoopType loopType;
        public string id = "";
        public bool isFrom;
        public bool autoPlay = true;
        public bool autoKill = true;
        public Vector3 endValueV3;
        public float endValueFloat;

        public Tween tween;

        void Awake() => CreateTween();

        void OnDestroy()
        {
            if (tween != null) tween.Kill();
            tween = null;
        }

        // With no animation set the tween only lets its time pass, so its callbacks still come.
        void CreateTween()
        {
            Tweener t;
            switch (animationType)
            {
                case AnimationType.Move: t = transform.DOMove(endValueV3, duration); break;
                case AnimationType.LocalMove: t = transform.DOLocalMove(endValueV3, duration); break;
                case AnimationType.Rotate: t = transform.DORotate(endValueV3, duration); break;
                case AnimationType.LocalRotate: t = transform.DOLocalRotate(endValueV3, duration); break;
                case AnimationType.Scale: t = transform.DOScale(endValueV3, duration); break;
                case AnimationType.Fade when GetComponent<Graphic>() != null: t = GetComponent<Graphic>().DOFade(endValueFloat, duration); break;
                default: float time = 0f; t = DOTween.To(() => time, x => time = x, 1f, duration).SetTarget(this); break;
            }
            if (!string.IsNullOrEmpty(id)) t.SetId(id);
            t.SetDelay(delay).SetEase(easeType).SetLoops(loops, loopType).SetAutoKill(autoKill);
            if (isFrom) t.From();
            if (!autoPlay) t.Pause();
            tween = t;
        }

        public void DOPlay()
        {
            if (tween == null || !tween.IsActive()) CreateTween();
            tween.Play();
        }

        public void DOPause() => tween?.Pause();

        /// <summary>
        /// fromHere takes no effect here, so the tween always restarts from its own start value. In
        /// DOTween Pro, DORestart(true) restarts from the object's current value.
        /// </summary>
        public void DORestart(bool fromHere = false)
        {
            if (tween == null || !tween.IsActive()) CreateTween();
            tween.Restart();
        }

        public void DOKill()
        {
            tween?.Kill();
            tween = null;
        }
    }

    public class DOTweenPath : MonoBehaviour
    {
        public List<Vector3> wps = new List<Vector3>();
        public float duration = 1f;
        public PathType pathType;
        public bool isLocal;
        public Tween tween;

        void Start()
        {
            if (wps.Count == 0) return;
            tween = isLocal ? transform.DOLocalPath(wps.ToArray(), duration, pathType) : transform.DOPath(wps.ToArray(), duration, pathType);
        }

        void OnDestroy() => tween?.Kill();
    }

    /// <summary>
    /// This component is empty here and does nothing. In DOTween Pro it acts on its object's tweens
    /// when the object is enabled or disabled.
    /// </summary>
    public class DOTweenVisualManager : MonoBehaviour
    {
    }
}
