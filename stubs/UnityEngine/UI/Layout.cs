// Engine stand-in: UnityEngine.UI layout (layout groups, AspectRatioFitter, LayoutRebuilder), CanvasScaler and GraphicRaycaster.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
        protected RectTransform rectTransform => transform as RectTransform;

        // The active children, each placed with its own size from the group's top-left corner.
        protected List<RectTransform> Children()
        {
            var list = new List<RectTransform>();
            foreach (Transform t in transform)
                if (t is RectTransform rt && t.gameObject.activeSelf) list.Add(rt);
            return list;
        }

        protected void Place(RectTransform child, float x, float y)
        {
            var area = rectTransform.rect;
            var size = child.rect.size;
            child.localPosition = new Vector3(area.xMin + x + size.x * child.pivot.x, area.yMax - y - size.y * (1f - child.pivot.y), child.localPosition.z);
        }

        public virtual void SetLayoutHorizontal() => Arrange();
        public virtual void SetLayoutVertical() => Arrange();
        protected abstract void Arrange();

        int m_Shape;

        // Like Unity's dirty marking: the group lays out again only when its children or their sizes change.
        protected virtual void LateUpdate()
        {
            int shape = 17;
            foreach (var c in Children()) shape = shape * 31 + c.GetInstanceID() * 7 + c.rect.size.GetHashCode();
            if (rectTransform != null) shape = shape * 31 + rectTransform.rect.size.GetHashCode();
            if (shape == m_Shape) return;
            m_Shape = shape;
            Arrange();
        }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField] protected float m_Spacing;
        public float spacing { get => m_Spacing; set => m_Spacing = value; }

        protected void Arrange(bool vertical)
        {
            if (rectTransform == null) return;
            float pos = 0f;
            foreach (var c in Children())
            {
                if (vertical) Place(c, 0f, pos); else Place(c, pos, 0f);
                pos += (vertical ? c.rect.height : c.rect.width) + m_Spacing;
            }
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected override void Arrange() => Arrange(false);
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected override void Arrange() => Arrange(true);
    }

    public class GridLayoutGroup : LayoutGroup
    {
        [SerializeField] Vector2 m_CellSize = new Vector2(100f, 100f);
        [SerializeField] Vector2 m_Spacing;

        public Vector2 cellSize { get => m_CellSize; set => m_CellSize = value; }
        public Vector2 spacing { get => m_Spacing; set => m_Spacing = value; }

        // Cells fill rows left to right, as many to a row as the group's width holds (at least one).
        protected override void Arrange()
        {
            if (rectTransform == null) return;
            int perRow = Mathf.Max(1, Mathf.FloorToInt((rectTransform.rect.width + m_Spacing.x) / (m_CellSize.x + m_Spacing.x)));
            var children = Children();
            for (int i = 0; i < children.Count; i++)
            {
                children[i].sizeDelta = m_CellSize;
                Place(children[i], (i % perRow) * (m_CellSize.x + m_Spacing.x), (i / perRow) * (m_CellSize.y + m_Spacing.y));
            }
        }
    }

    public class AspectRatioFitter : UIBehaviour
    {
        public enum AspectMode { None, WidthControlsHeight, HeightControlsWidth, FitInParent, EnvelopeParent }

        [SerializeField] AspectMode m_AspectMode;
        [SerializeField] float m_AspectRatio = 1f;

        public AspectMode aspectMode { get => m_AspectMode; set { m_AspectMode = value; Fit(); } }
        public float aspectRatio { get => m_AspectRatio; set { m_AspectRatio = value; Fit(); } }

        protected virtual void LateUpdate() => Fit();

        void Fit()
        {
            var rt = transform as RectTransform;
            if (rt == null || m_AspectRatio <= 0f) return;
            var size = rt.rect.size;
            var parent = rt.parent is RectTransform p ? p.rect.size : size;
            switch (m_AspectMode)
            {
                case AspectMode.WidthControlsHeight: rt.sizeDelta = new Vector2(size.x, size.x / m_AspectRatio); break;
                case AspectMode.HeightControlsWidth: rt.sizeDelta = new Vector2(size.y * m_AspectRatio, size.y); break;
                case AspectMode.FitInParent:
                case AspectMode.EnvelopeParent:
                    bool wide = parent.y * m_AspectRatio < parent.x;
                    if (wide == (m_AspectMode == AspectMode.FitInParent)) rt.sizeDelta = new Vector2(parent.y * m_AspectRatio, parent.y);
                    else rt.sizeDelta = new Vector2(parent.x, parent.x / m_AspectRatio);
                    rt.anchorMin = rt.anchorMax = new Vector2(0.5f, 0.5f);
                    rt.localPosition = new Vector3(0f, 0f, rt.localPosition.z);
                    break;
            }
        }
    }

    public static class LayoutRebuilder
    {
        // Lays out the children first, so a group sees its children's final sizes.
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            if (layoutRoot == null) return;
            foreach (Transform child in layoutRoot)
                if (child is RectTransform rt) ForceRebuildLayoutImmediate(rt);
            foreach (var g in layoutRoot.GetComponents<LayoutGroup>())
                if (g.isActiveAndEnabled) g.SetLayoutHorizontal();
        }

        public static void MarkLayoutForRebuild(RectTransform rect) => ForceRebuildLayoutImmediate(rect);
    }

    public class CanvasScaler : UIBehaviour
    {
        [SerializeField] float m_DynamicPixelsPerUnit = 1f;
        public float dynamicPixelsPerUnit { get => m_DynamicPixelsPerUnit; set => m_DynamicPixelsPerUnit = value; }
    }

    public class GraphicRaycaster : UIBehaviour
    {
    }
}
