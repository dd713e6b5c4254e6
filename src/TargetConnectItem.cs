/*
 * Holds one target drawing's transform and creature id. It can reset every point's line under
 * "PointContainer" to its default offset.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Core;

public class TargetConnectItem {


    private Transform m_ItemTarget;

    private int m_OceanCreaturId;
    private Image m_SourceImg;
    private Transform m_PointContainer;

    /// <summary>
    /// param is not stored. The child lookups happen separately, in TranInit.
    /// </summary>
    public void Init(Transform item,int creatureId,object param)
    {
        m_ItemTarget = item;

        m_OceanCreaturId = creatureId;
    }

    private void TranInit()
    {
        m_SourceImg = m_ItemTarget.Find("Source/Image").GetComponent<Image>();
        m_PointContainer = m_ItemTarget.Find("PointContainer");
    }

    private void ClearItemData()
    {
        ClearPointItemInfo();
    }

    private void ClearPointItemInfo()
    {
        // m_PointContainer is set only by TranInit, which must have run first.
        Transform root = m_PointContainer.transform;
        for (int i = 0; i < root.childCount; i++)
        {
            Transform child = root.GetChild(i).transform;
            Transform LineTarget = child.Find("Line");

            RectTransform lineRect = LineTarget.GetComponent<RectTransform>();
            // Only the position is reset, to the same (0, 9.3) that PointItem.Clear uses; rotation
            // and width stay as they are.
            lineRect.anchoredPosition = new Vector2(0, 9.3f);            
        }
    }
}
