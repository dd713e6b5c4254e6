// Engine stand-in: UnityEngine.UI.ScrollRect, which holds its scroll position, follows drags and reports each change.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] bool m_Horizontal = true;
        [SerializeField] bool m_Vertical = true;
        [SerializeField] Vector2 m_Normalized = new Vector2(0f, 1f);
        Vector2 m_Velocity;
        readonly ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        public bool vertical { get => m_Vertical; set => m_Vertical = value; }
        public Vector2 velocity { get => m_Velocity; set => m_Velocity = value; }
        public ScrollRectEvent onValueChanged => m_OnValueChanged;

        public Vector2 normalizedPosition { get => m_Normalized; set => Set(value); }
        public float horizontalNormalizedPosition { get => m_Normalized.x; set => Set(new Vector2(value, m_Normalized.y)); }
        public float verticalNormalizedPosition { get => m_Normalized.y; set => Set(new Vector2(m_Normalized.x, value)); }

        void Set(Vector2 value)
        {
            if (value == m_Normalized) return;
            // Only the stored value changes; Unity's scroll rect would also move its content,
            // which this stub has none of.
            m_Normalized = value;
            m_OnValueChanged.Invoke(value);
        }

        public virtual void OnBeginDrag(PointerEventData eventData) => m_Velocity = Vector2.zero;

        // Dragging the view's own width or height scrolls from one end to the other, the content following the pointer.
        public virtual void OnDrag(PointerEventData eventData)
        {
            var rt = transform as RectTransform;
            if (!IsActive() || rt == null) return;
            var n = m_Normalized;
            if (m_Horizontal && rt.rect.width > 0f) n.x = Mathf.Clamp01(n.x - eventData.delta.x / rt.rect.width);
            if (m_Vertical && rt.rect.height > 0f) n.y = Mathf.Clamp01(n.y - eventData.delta.y / rt.rect.height);
            m_Velocity = Time.unscaledDeltaTime > 0f ? eventData.delta / Time.unscaledDeltaTime : Vector2.zero;
            Set(n);
        }

        /// <summary>
        /// Unity keeps the velocity after a drag so the content glides on; here it stops.
        /// </summary>
        public virtual void OnEndDrag(PointerEventData eventData) => m_Velocity = Vector2.zero;
    }
}
