// Stand-in for the BookPro plug-in: a book whose child pages Page1, Page2 ... form papers; paper n shows pages 2n-1 and 2n, and turning a page flips it over in a short tween.
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BookPro : MonoBehaviour
{
    public int currentPaper = 1;
    public bool pageDragging;
    public bool tweening;
    public float flipTime = 0.3f;

    int m_DragDirection;

    public int CurrentPaper
    {
        get => currentPaper;
        set
        {
            currentPaper = Mathf.Clamp(value, 1, Mathf.Max(1, PaperCount));
            ShowPages();
        }
    }

    Dictionary<int, Transform> Pages()
    {
        var pages = new Dictionary<int, Transform>();
        foreach (Transform child in transform)
            if (child.name.StartsWith("Page") && int.TryParse(child.name.Substring(4), out int n)) pages[n] = child;
        return pages;
    }

    int PaperCount
    {
        get
        {
            int last = 0;
            foreach (int n in Pages().Keys) last = Mathf.Max(last, n);
            return (last + 1) / 2;
        }
    }

    void Start() => ShowPages();

    void ShowPages()
    {
        foreach (var p in Pages())
            p.Value.gameObject.SetActive(p.Key == currentPaper * 2 - 1 || p.Key == currentPaper * 2);
    }

    public void OnMouseDragRightPage() => BeginDrag(1);
    public void OnMouseDragLeftPage() => BeginDrag(-1);

    void BeginDrag(int direction)
    {
        if (tweening) return;
        pageDragging = true;
        m_DragDirection = direction;
    }

    // Letting go of a dragged page turns it over.
    public void OnMouseRelease()
    {
        if (!pageDragging) return;
        pageDragging = false;
        Flip(m_DragDirection);
    }

    public void RightToLeft()
    {
        pageDragging = false;
        Flip(1);
    }

    public void LeftToRight()
    {
        pageDragging = false;
        Flip(-1);
    }

    void Flip(int direction)
    {
        int target = currentPaper + direction;
        if (tweening || target < 1 || target > PaperCount) return;
        Pages().TryGetValue(direction > 0 ? currentPaper * 2 : currentPaper * 2 - 1, out var page);
        tweening = true;
        float turned = 0f;
        DOTween.To(() => turned, x =>
        {
            turned = x;
            if (page != null) page.localEulerAngles = new Vector3(0f, direction > 0 ? x : -x, 0f);
        }, 180f, flipTime).SetEase(Ease.Linear).SetTarget(this).OnComplete(() =>
        {
            if (page != null) page.localEulerAngles = Vector3.zero;
            tweening = false;
            CurrentPaper = target;
        });
    }
}
