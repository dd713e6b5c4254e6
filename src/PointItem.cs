/*
 * Sets up one numbered point of a drawing: a button showing the point's number and a line whose
 * rotation and width are set from outside. InitPoint must run before any other call, since it
 * caches the children and the line's original height. Clear puts the line's position and rotation
 * back to their defaults and empties the label.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Core;
using System;

public class PointItem : MonoBehaviour, IPointerExitHandler, IPointerEnterHandler {

    private Transform m_Point;
    private RectTransform m_LineRect;
    private GameObject m_PointBtn;
    private Text m_TextIndex;

    /// <summary>
    /// Original line height, kept so SetLineWidth changes only the width.
    /// </summary>
    private float mLineHeight;

    public void InitPoint(Transform item)
    {
        m_Point = item;
        m_LineRect = item.Find("Line").GetComponent<RectTransform>();
        m_PointBtn = item.Find("PointBtn").gameObject;
        m_TextIndex = m_PointBtn.GetComponentInChildren<Text>();

        mLineHeight = m_LineRect.sizeDelta.y;

        SetTextIndex();
    }

    public void Clear()
    {
        // Offset (0, 9.3) is the line's reset position, the same value TargetConnectItem uses. The
        // width is not reset here.
        m_LineRect.anchoredPosition = new Vector2(0, 9.3f);
        m_LineRect.localEulerAngles = new Vector3(0, 0, 0);
        m_TextIndex.text = string.Empty;
    }

    private void SetTextIndex()
    {
        // The object name must contain an underscore: "Point_7" gives segment "7" and label "7". A
        // non-numeric segment leaves the label unchanged.
        string strObjName = m_Point.name;
        string[] strResult = strObjName.Split('_');
        int indexVal = 0;
        bool tryVal = int.TryParse(strResult[1], out indexVal);
        if(tryVal==false)
        {
            return;
        }
        m_TextIndex.text = indexVal.ToString();
    }

    public void SetChildScale(float imgScale = 1.0f, float numScale = 1.0f)
    {
        // The image is snapped to its native size first, so imgScale multiplies the sprite's own
        // dimensions.
        m_PointBtn.GetComponent<Image>().SetNativeSize();
        m_PointBtn.transform.localScale = Vector3.one * imgScale;
        m_TextIndex.transform.localScale = Vector3.one * numScale;
    }

    void ChangeLineRotation()
    {
    }

    public void SetLineRotation(float angle)
    {
        m_LineRect.localEulerAngles = new Vector3(0, 0, angle);
    }

    public void SetLineWidth(float width)
    {
        // Example: SetLineWidth(120) with an original height of 4 gives a sizeDelta of (120, 4).
        m_LineRect.sizeDelta = new Vector2(width, mLineHeight);
    }

    void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
    {
        Debug.Log("鼠标退出");
    }

    void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
    {
        Debug.Log("鼠标进入");
    }
}
