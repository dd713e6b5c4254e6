// Engine stand-in: UnityEngine.UI.ScrollRect, which places its content by normalized position and follows drags.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] RectTransform m_Content;
        [SerializeField] RectTransform m_Viewport;
        [SerializeField] bool m_Horizontal = true;
        [SerializeField] bool m_Vertical = true;
        Vector2 m_Normalized = new Vector2(0f, 1f);
        Vector2 m_Velocity;
        readonly ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        public RectTransform content { get => m_Content; set => m_Content = value; }
        public RectTransform viewport { get => m_Viewport; set => m_Viewport = value; }
        public bool horizontal { get => m_Horizontal; set => m_Horizontal = value; }
        public bool vertical { get => m_Vertical; set => m_Vertical = value; }
        public Vector2 velocity { get => m_Velocity; set => m_Velocity = value; }
        public ScrollRectEvent onValueChanged => m_OnValueChanged;

        RectTransform ViewRect => m_Viewport != null ? m_Viewport : transform as RectTransform;

        // How far the content reaches past the view on each axis.
        Vector2 Hidden()
        {
            if (m_Content == null || ViewRect == null) return Vector2.zero;
            return new Vector2(Mathf.Max(0f, m_Content.rect.width - ViewRect.rect.width), Mathf.Max(0f, m_Content.rect.height - ViewRect.rect.height));
        }

        public Vector2 normalizedPosition
        {
            get
            {
                var h = Hidden();
                var n = m_Normalized;
                if (h.x > 0f) n.x = (ViewRect.rect.xMin - m_Content.rect.xMin - m_Content.localPosition.x) / h.x;
                if (h.y > 0f) n.y = 1f - (m_Content.localPosition.y - ViewRect.rect.yMax + m_Content.rect.yMax) / h.y;
                return n;
            }
            set => SetNormalized(value);
        }

        public float horizontalNormalizedPosition { get => normalizedPosition.x; set => SetNormalized(new Vector2(value, normalizedPosition.y)); }
        public float verticalNormalizedPosition { get => normalizedPosition.y; set => SetNormalized(new Vector2(normalizedPosition.x, value)); }

        void SetNormalized(Vector2 value)
        {
            var old = normalizedPosition;
            m_Normalized = value;
            var h = Hidden();
            if (m_Content != null && ViewRect != null)
            {
                var p = m_Content.localPosition;
                if (h.x > 0f) p.x = ViewRect.rect.xMin - m_Content.rect.xMin - h.x * value.x;
                if (h.y > 0f) p.y = ViewRect.rect.yMax - m_Content.rect.yMax + h.y * (1f - value.y);
                m_Content.localPosition = p;
            }
            if (old != value) m_OnValueChanged.Invoke(value);
        }

        public void StopMovement() => m_Velocity = Vector2.zero;

        void Move(Vector2 delta)
        {
            var h = Hidden();
            var n = normalizedPosition;
            if (m_Horizontal && h.x > 0f) n.x = Mathf.Clamp01(n.x - delta.x / h.x);
            if (m_Vertical && h.y > 0f) n.y = Mathf.Clamp01(n.y + delta.y / h.y);
            SetNormalized(n);
        }

        public virtual void OnBeginDrag(PointerEventData eventData) => m_Velocity = Vector2.zero;

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!IsActive()) return;
            Move(eventData.delta);
            m_Velocity = Time.unscaledDeltaTime > 0f ? eventData.delta / Time.unscaledDeltaTime : Vector2.zero;
        }

        public virtual void OnEndDrag(PointerEventData eventData) => m_Velocity = Vector2.zero;
    }
}
