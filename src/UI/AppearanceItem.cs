/*
 * Init measures the sibling row once to get the wrap width and left limit, then Update moves the
 * card by a fixed speed every frame and wraps it. The panel drives each card: Play starts and
 * stops scrolling, SetAppearanceImage or Reset gives it a word, and Answer settles a drop once the
 * panel has judged the id. Drag handlers and the remote path share m_dragStartPos, which Answer
 * uses to send the card back. m_isDragging and m_isAnswered together gate selection and scrolling.
 */
using Core;
using DG.Tweening;
using ResourceLoader;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// One picture card of the appearance practice. The cards scroll left in a loop; a card that
    /// leaves on the left comes back on the right and asks the panel for its next word
    /// ("MoveToEnd"). Dragging a card sends "OnDrag" with its index, dropping it sends "OnDragEnd"
    /// with its word id when it lands on the train, else 0.
    /// </summary>
    public class AppearanceItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        /// <summary>
        /// Scroll speed in local units per second.
        /// </summary>
        private const float Speed = 100f;

        private int m_index;
        private int m_id;
        private Image m_icon;
        private RectTransform m_trainRect;
        private Vector3 m_originPos;
        private Vector3 m_dragStartPos;
        private float m_minX;
        private float m_span;
        private bool m_isPlay;
        private bool m_isDragging;
        private bool m_isAnswered;
        private Tweener m_rightTween;

        public bool IsTvSelect { get; set; }

        public void Init(int index, int id)
        {
            m_index = index;
            m_icon = transform.Find("shelf/Icon").GetComponent<Image>();
            // The drop target is the TrainItem found under this card's grandparent.
            m_trainRect = transform.parent.parent.GetComponentInChildren<TrainItem>().transform as RectTransform;
            m_originPos = transform.localPosition;
            Transform parent = transform.parent;
            // Assumes at least two cards, evenly spaced. With four cards at x 0, 200, 400 and 600,
            // spacing is 200 and m_span is 800.
            float spacing = Mathf.Abs(parent.GetChild(1).localPosition.x - parent.GetChild(0).localPosition.x);
            m_span = spacing * parent.childCount;
            m_minX = float.MaxValue;
            for (int i = 0; i < parent.childCount; i++)
            {
                m_minX = Mathf.Min(m_minX, parent.GetChild(i).localPosition.x);
            }
            // The wrap limit is one spacing left of the leftmost start. In the example above it is
            // -200, and a card passing it lands at 600, one spacing behind the rest.
            m_minX -= spacing;
            SetAppearanceImage(id);
        }

        public void Play(bool isPlay)
        {
            m_isPlay = isPlay;
        }

        private void Update()
        {
            // A dragged card stays under the finger and does not scroll with the row.
            if (!m_isPlay || m_isDragging)
            {
                return;
            }
            Vector3 pos = transform.localPosition;
            pos.x -= Speed * Time.deltaTime;
            bool moveToEnd = pos.x < m_minX;
            if (moveToEnd)
            {
                pos.x += m_span;
            }
            transform.localPosition = pos;
            // The event is sent after the new position is stored, so the panel sees the card
            // already at the right end.
            if (moveToEnd)
            {
                EventDispatcher.TriggerEvent<int>("MoveToEnd", m_index);
            }
        }

        public void SetAppearanceImage(int id)
        {
            m_id = id;
            // A new word makes a used card selectable and visible again.
            m_isAnswered = false;
            m_icon.gameObject.SetActive(true);
            WordBean bean = ExcelParser.DataMgrBase<WordMgr>.instance.GetDataById(id);
            // With no row for the id, the previous sprite stays on the card.
            if (bean == null)
            {
                return;
            }
            TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<Sprite>(bean.WordPicture + ".png", bean.Picture_Abname, sprite =>
            {
                m_icon.sprite = sprite;
            });
        }

        public void Reset(int id)
        {
            transform.localPosition = m_originPos;
            SetAppearanceImage(id);
        }

        public bool IfCanSelect()
        {
            return !m_isAnswered && !m_isDragging;
        }

        public bool IfCanTvOpr()
        {
            return IsTvSelect && IfCanSelect();
        }

        /// <summary>
        /// The remote's confirm puts the selected card on the train.
        /// </summary>
        public void DealKeyOprForTv()
        {
            // Records the current spot so Answer can return the card, as a real drag would.
            m_dragStartPos = transform.localPosition;
            // Both events are sent at once with no position test, so the panel treats the card as
            // dropped on the train.
            EventDispatcher.TriggerEvent<int>("OnDrag", m_index);
            EventDispatcher.TriggerEvent<int>("OnDragEnd", m_id);
        }

        /// <summary>
        /// A right card is used up and shows no picture until it comes round again; a wrong one
        /// goes back to where its drag began.
        /// </summary>
        public void Answer(bool isRight)
        {
            if (isRight)
            {
                m_isAnswered = true;
                m_icon.gameObject.SetActive(false);
                // The card snaps back without a tween, already emptied of its picture.
                transform.localPosition = m_dragStartPos;
            }
            else
            {
                transform.DOLocalMove(m_dragStartPos, 0.3f);
            }
        }

        /// <summary>
        /// With isHint the card of the right word pulses; otherwise any pulse stops.
        /// </summary>
        public void PlayRightTween(bool isHint, int rightId)
        {
            // Any running pulse is stopped and the scale restored, so a new hint never starts from
            // an enlarged card.
            if (m_rightTween != null)
            {
                m_rightTween.Kill();
                m_rightTween = null;
                transform.localScale = Vector3.one;
            }
            if (isHint && rightId == m_id && !m_isAnswered)
            {
                // Six yoyo loops of 0.5 s pulse for 3 s and, with an even count, end back at
                // normal size.
                m_rightTween = transform.DOScale(1.2f * Vector3.one, 0.5f).SetLoops(6, LoopType.Yoyo);
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (!IfCanSelect())
            {
                return;
            }
            // Setting this flag stops Update from scrolling and blocks reselection until the drop.
            m_isDragging = true;
            m_dragStartPos = transform.localPosition;
            EventDispatcher.TriggerEvent<int>("OnDrag", m_index);
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!m_isDragging)
            {
                return;
            }
            Vector3 worldPos;
            Canvas canvas = TSingletonM<UIManager>.GetInstance().Canvas;
            // If the pointer cannot be mapped onto the canvas, the card keeps its last position
            // for this frame.
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(canvas.transform as RectTransform, eventData.position, canvas.worldCamera, out worldPos))
            {
                transform.position = worldPos;
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (!m_isDragging)
            {
                return;
            }
            m_isDragging = false;
            Camera cam = TSingletonM<UIManager>.GetInstance().Canvas.worldCamera;
            // The drop is tested against the train's rect using the pointer position, not the
            // card's bounds.
            if (RectTransformUtility.RectangleContainsScreenPoint(m_trainRect, eventData.position, cam))
            {
                EventDispatcher.TriggerEvent<int>("OnDragEnd", m_id);
            }
            else
            {
                transform.localPosition = m_dragStartPos;
                // 0 tells the panel the drop missed; the card has already been put back.
                EventDispatcher.TriggerEvent<int>("OnDragEnd", 0);
            }
        }
    }
}
