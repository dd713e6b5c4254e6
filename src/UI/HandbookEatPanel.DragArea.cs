using UnityEngine;
using UnityEngine.EventSystems;

namespace UI
{
    public partial class HandbookEatPanel
    {
        /// <summary>
        /// True when the food was dropped above the bottom food strip; pos is then the pointer.
        /// Lower down, pos is the point on the strip's top edge straight above the pointer.
        /// </summary>
        private bool IsCanDragDownArea(PointerEventData eventData, out Vector2 pos)
        {
            RectTransform canvasRect = m_uiCanvas.transform as RectTransform;
            Vector2 localPos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvasRect, eventData.position, m_uiCanvas.worldCamera, out localPos);
            float minY = -(canvasRect.rect.height / 2) + m_bottomBgTrans.rect.height;
            if (localPos.y >= minY)
            {
                pos = eventData.position;
                return true;
            }
            localPos.y = minY;
            pos = RectTransformUtility.WorldToScreenPoint(m_uiCanvas.worldCamera, canvasRect.TransformPoint(localPos));
            return false;
        }
    }
}
