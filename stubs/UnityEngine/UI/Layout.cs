// Engine stand-in: UnityEngine.UI layout (layout groups, AspectRatioFitter, LayoutRebuilder), CanvasScaler and GraphicRaycaster.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
        [SerializeField] protected RectOffset m_Padding = new RectOffset();
        public RectOffset padding { get => m_Padding; set => m_Padding = value; }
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
            child.localPosition = new Vector3(area.xMin + m_Padding.left + x + size.x * child.pivot.x, area.yMax - m_Padding.top - y - size.y * (1f - child.pivot.y), child.localPosition.z);
        }

        public virtual void SetLayoutHorizontal() => Arrange();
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

        /// <summary>
        /// Unlike Unity's group, this ignores child alignment and the control and expand settings;
        /// children keep their own sizes.
        /// </summary>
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
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }

        [SerializeField] Vector2 m_CellSize = new Vector2(100f, 100f);
        [SerializeField] Vector2 m_Spacing;
        [SerializeField] Constraint m_Constraint;
        [SerializeField] int m_ConstraintCount = 2;

        public Vector2 cellSize { get => m_CellSize; set => m_CellSize = value; }
        public Vector2 spacing { get => m_Spacing; set => m_Spacing = value; }
        public Constraint constraint { get => m_Constraint; set => m_Constraint = value; }
        public int constraintCount { get => m_ConstraintCount; set => m_ConstraintCount = Mathf.Max(1, value); }

        // Cells fill rows left to right: a fixed number of columns (or enough for the fixed rows), else as many as the width holds.
        protected override void Arrange()
        {
            if (rectTransform == null) return;
            var children = Children();
            // Unity's start corner, start axis and child alignment have no counterpart here;
            // layout always begins top-left, filling rows first.
            int perRow;
            if (m_Constraint == Constraint.FixedColumnCount) perRow = m_ConstraintCount;
            else if (m_Constraint == Constraint.FixedRowCount) perRow = Mathf.Max(1, Mathf.CeilToInt(children.Count / (float)m_ConstraintCount));
            else perRow = Mathf.Max(1, Mathf.FloorToInt((rectTransform.rect.width - m_Padding.horizontal + m_Spacing.x) / (m_CellSize.x + m_Spacing.x)));
            for (int i = 0; i < children.Count; i++)
            {
                children[i].sizeDelta = m_CellSize;
                Place(children[i], (i % perRow) * (m_CellSize.x + m_Spacing.x), (i / perRow) * (m_CellSize.y + m_Spacing.y));
            }
        }
    }

    public class AspectRatioFitter : UIBehaviour
    {
        /// <summary>
        /// Unity's fitter also has width-, height- and envelope-based modes; only these two exist
        /// in this stub.
        /// </summary>
        public enum AspectMode { None, FitInParent }

        [SerializeField] AspectMode m_AspectMode;
        [SerializeField] float m_AspectRatio = 1f;

        public AspectMode aspectMode { get => m_AspectMode; set { m_AspectMode = value; Fit(); } }
        public float aspectRatio { get => m_AspectRatio; set { m_AspectRatio = value; Fit(); } }

        protected virtual void LateUpdate() => Fit();

        // FitInParent: the largest rectangle of the ratio that fits in the parent, centred in it.
        void Fit()
        {
            var rt = transform as RectTransform;
            if (m_AspectMode != AspectMode.FitInParent || rt == null || m_AspectRatio <= 0f || !(rt.parent is RectTransform p)) return;
            var parent = p.rect.size;
            rt.sizeDelta = parent.y * m_AspectRatio < parent.x ? new Vector2(parent.y * m_AspectRatio, parent.y) : new Vector2(parent.x, parent.x / m_AspectRatio);
            rt.anchorMin = rt.anchorMax = new Vector2(0.5f, 0.5f);
            rt.localPosition = new Vector3(0f, 0f, rt.localPosition.z);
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

        /// <summary>
        /// Unity defers a marked rebuild to the next layout pass; this stub rebuilds at once.
        /// </summary>
        public static void MarkLayoutForRebuild(RectTransform rect) => ForceRebuildLayoutImmediate(rect);
    }

    public class CanvasScaler : UIBehaviour
    {
        /// <summary>
        /// Unity's scaler also scales the canvas; this stub only stores this value.
        /// </summary>
        [SerializeField] float m_DynamicPixelsPerUnit = 1f;
        public float dynamicPixelsPerUnit { get => m_DynamicPixelsPerUnit; set => m_DynamicPixelsPerUnit = value; }
    }

    /// <summary>
    /// Unity's raycaster finds graphics under a pointer; this one is empty.
    /// </summary>
    public class GraphicRaycaster : UIBehaviour
    {
    }
}
