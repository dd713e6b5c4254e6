/*
 * Init reads the grid, works out the cells per line, disables the GridLayoutGroup and hooks the
 * ScrollRect. InitPool then builds the pool, and SetAmount sizes the content. Each scroll, and
 * each call to SetAmount, RefeshAll or ReFreshIndex, runs __UpdateChildren, which takes the first
 * visible line from the content offset and places the pooled cells from there by hand. Init must
 * come first, because m_perLine is zero until then.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Endless list on the content of a ScrollRect with a GridLayoutGroup: a small pool of cells
/// (the first child and its copies) is laid out on the visible lines only, and
/// updateChildrenCallback fills a cell whenever it shows another data index.
/// </summary>
public class InfinityGridLayoutGroup : MonoBehaviour
{
    public delegate void UpdateChildrenCallbackDelegate(int index, Transform trans);

    public UpdateChildrenCallbackDelegate updateChildrenCallback;

    private GridLayoutGroup m_grid;
    private RectTransform m_content;
    private ScrollRect m_scrollRect;
    private bool m_vertical;
    private int m_perLine;
    private int m_amount;
    private List<RectTransform> m_cells = new List<RectTransform>();
    /// <summary>
    /// Runs parallel to m_cells and holds the data index each cell shows, or -1 when the cell is
    /// hidden or not yet filled.
    /// </summary>
    private List<int> m_cellIndex = new List<int>();

    public void Init()
    {
        m_grid = GetComponent<GridLayoutGroup>();
        m_content = GetComponent<RectTransform>();
        m_scrollRect = GetComponentInParent<ScrollRect>();
        m_vertical = m_scrollRect == null || m_scrollRect.vertical;
        if (m_grid.constraint != GridLayoutGroup.Constraint.Flexible)
        {
            m_perLine = Mathf.Max(1, m_grid.constraintCount);
        }
        else if (m_vertical)
        {
            // In flexible mode this fits as many cells as the width holds, counting spacing
            // between cells but not after the last. With width 330, no padding, cell 100 and
            // spacing 10, floor(340/110) gives 3.
            m_perLine = Mathf.Max(1, Mathf.FloorToInt((m_content.rect.width - m_grid.padding.horizontal + m_grid.spacing.x) / (m_grid.cellSize.x + m_grid.spacing.x)));
        }
        else
        {
            m_perLine = Mathf.Max(1, Mathf.FloorToInt((m_content.rect.height - m_grid.padding.vertical + m_grid.spacing.y) / (m_grid.cellSize.y + m_grid.spacing.y)));
        }
        // Otherwise the layout group would reposition the children on each layout pass and undo
        // the positions set in __UpdateChildren.
        m_grid.enabled = false;
        if (m_scrollRect != null)
        {
            // Passing force false means a scroll calls back only the cells whose data index
            // changed.
            m_scrollRect.onValueChanged.AddListener(pos => __UpdateChildren(false));
        }
    }

    /// <summary>
    /// The first child is the cell template; count cells are kept in all.
    /// </summary>
    public void InitPool(int count)
    {
        // The template itself becomes the first cell, so a count of 1 or less keeps only it.
        RectTransform template = (RectTransform)transform.GetChild(0);
        m_cells.Add(template);
        m_cellIndex.Add(-1);
        for (int i = 1; i < count; i++)
        {
            GameObject cell = Instantiate(template.gameObject, transform, false);
            m_cells.Add((RectTransform)cell.transform);
            m_cellIndex.Add(-1);
        }
        foreach (var cell in m_cells)
        {
            // A top-left anchor and pivot make anchoredPosition measure from the content's
            // top-left corner, as __UpdateChildren assumes.
            cell.anchorMin = cell.anchorMax = new Vector2(0f, 1f);
            cell.pivot = new Vector2(0f, 1f);
            cell.sizeDelta = m_grid.cellSize;
        }
    }

    /// <summary>
    /// Sets the number of data items and sizes the content; resetPos moves the view to pos
    /// (pixels from the start).
    /// </summary>
    public void SetAmount(int amount, bool resetPos = true, float pos = 0f)
    {
        m_amount = amount;
        int lines = (amount + m_perLine - 1) / m_perLine;
        Vector2 size = m_content.sizeDelta;
        if (m_vertical)
        {
            // Lines round up, and spacing sits only between them. For example, 10 items at 3 per
            // line make 4 lines; with cell 100, spacing 10 and no padding, the height is 4*110-10
            // = 430.
            size.y = m_grid.padding.top + m_grid.padding.bottom + lines * __LineSize() - (lines > 0 ? m_grid.spacing.y : 0f);
        }
        else
        {
            size.x = m_grid.padding.left + m_grid.padding.right + lines * __LineSize() - (lines > 0 ? m_grid.spacing.x : 0f);
        }
        m_content.sizeDelta = size;
        if (resetPos)
        {
            __SetOffset(pos);
        }
        __UpdateChildren(true);
    }

    public void RefeshAll()
    {
        __UpdateChildren(true);
    }

    /// <summary>
    /// Scrolls so that the given line comes first in view.
    /// </summary>
    public void ReFreshIndex(int line)
    {
        __SetOffset(line * __LineSize());
        __UpdateChildren(true);
    }

    private float __LineSize()
    {
        return m_vertical ? m_grid.cellSize.y + m_grid.spacing.y : m_grid.cellSize.x + m_grid.spacing.x;
    }

    private float __GetOffset()
    {
        // Scrolling down raises the content's y and scrolling right lowers its x, so both values
        // are made positive in the scroll direction.
        return m_vertical ? m_content.anchoredPosition.y : -m_content.anchoredPosition.x;
    }

    private void __SetOffset(float offset)
    {
        Vector2 pos = m_content.anchoredPosition;
        if (m_vertical) pos.y = offset; else pos.x = -offset;
        m_content.anchoredPosition = pos;
    }

    private void __UpdateChildren(bool force)
    {
        if (m_cells.Count == 0)
        {
            return;
        }
        int firstLine = Mathf.Max(0, Mathf.FloorToInt(__GetOffset() / __LineSize()));
        // This keeps the pool on data near the end. With 10 items, 6 cells and 3 per line,
        // (10-6+2)/3 = 2, so the cells show indexes 6 to 11, with 10 and 11 hidden.
        int maxFirstLine = Mathf.Max(0, (m_amount - m_cells.Count + m_perLine - 1) / m_perLine);
        int first = Mathf.Min(firstLine, maxFirstLine) * m_perLine;
        for (int i = 0; i < m_cells.Count; i++)
        {
            int index = first + i;
            RectTransform cell = m_cells[i];
            bool show = index < m_amount;
            cell.gameObject.SetActive(show);
            if (!show)
            {
                m_cellIndex[i] = -1;
                continue;
            }
            int line = index / m_perLine;
            int col = index % m_perLine;
            float x = m_grid.padding.left;
            float y = m_grid.padding.top;
            if (m_vertical)
            {
                x += col * (m_grid.cellSize.x + m_grid.spacing.x);
                y += line * __LineSize();
            }
            else
            {
                x += line * __LineSize();
                y += col * (m_grid.cellSize.y + m_grid.spacing.y);
            }
            // y is negated because the content's y grows upward while rows go down.
            cell.anchoredPosition = new Vector2(x, -y);
            if (force || m_cellIndex[i] != index)
            {
                m_cellIndex[i] = index;
                if (updateChildrenCallback != null)
                {
                    updateChildrenCallback(index, cell);
                }
            }
        }
    }
}
