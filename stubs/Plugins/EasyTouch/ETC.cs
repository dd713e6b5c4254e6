// Stand-in for EasyTouch Controls (ETCJoystick, ETCButton, ETCArea, ETCInput): on-screen controls that turn pointer events into their UnityEvents.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public abstract class ETCBase : MonoBehaviour
{
    internal bool visible = true;
    internal bool activated = true;

    protected virtual void Awake() => ETCInput.Register(this);
    protected virtual void OnDestroy() => ETCInput.Unregister(this);

    internal void SetVisible(bool value)
    {
        visible = value;
        foreach (var g in GetComponentsInChildren<Graphic>(true)) g.enabled = value;
    }

    protected bool Usable => activated && visible && isActiveAndEnabled;
}

public class ETCArea : MonoBehaviour
{
}

public class ETCJoystick : ETCBase, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public enum JoystickType { Dynamic, Static }
    public enum JoystickArea { UserDefined }

    public class OnMoveHandler : UnityEvent<Vector2> { }
    public class OnMoveEndHandler : UnityEvent { }

    /// <summary>
    /// Type, area, user area and the touch-pad flag are never read in this stub. Axes are measured
    /// from the press point, and a dynamic joystick does not move to the touch as in EasyTouch.
    /// </summary>
    public JoystickType joystickType = JoystickType.Static;
    public JoystickArea joystickArea;
    public RectTransform userArea;
    public bool allowJoystickOverTouchPad;
    RectTransform m_Thumb;
    // The stick's knob: set on the control, else its child "Thumb".
    public RectTransform thumb { get => m_Thumb != null ? m_Thumb : m_Thumb = transform.Find("Thumb") as RectTransform; set => m_Thumb = value; }

    readonly OnMoveHandler m_OnMove = new OnMoveHandler();
    readonly OnMoveEndHandler m_OnMoveEnd = new OnMoveEndHandler();
    public OnMoveHandler onMove => m_OnMove;
    public OnMoveEndHandler onMoveEnd => m_OnMoveEnd;

    Vector2 m_Press;

    public void OnPointerDown(PointerEventData eventData) => m_Press = eventData.position;

    // The stick's axes run from -1 to 1 over half the control's width from where it was pressed.
    public void OnDrag(PointerEventData eventData)
    {
        if (!Usable) return;
        var rt = transform as RectTransform;
        float radius = rt != null && rt.rect.width > 0f ? rt.rect.width / 2f : 100f;
        var axis = Vector2.ClampMagnitude((eventData.position - m_Press) / radius, 1f);
        if (thumb != null) thumb.localPosition = axis * radius;
        m_OnMove.Invoke(axis);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (thumb != null) thumb.localPosition = Vector3.zero;
        if (Usable) m_OnMoveEnd.Invoke();
    }
}

public class ETCButton : ETCBase, IPointerDownHandler, IPointerUpHandler
{
    public class OnDownHandler : UnityEvent { }
    public class OnUpHandler : UnityEvent { }
    public class OnPressedValueHandler : UnityEvent<float> { }

    readonly OnDownHandler m_OnDown = new OnDownHandler();
    readonly OnUpHandler m_OnUp = new OnUpHandler();
    readonly OnPressedValueHandler m_OnPressedValue = new OnPressedValueHandler();
    public OnDownHandler onDown => m_OnDown;
    public OnUpHandler onUp => m_OnUp;
    public OnPressedValueHandler onPressedValue => m_OnPressedValue;

    bool m_Pressed;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!Usable) return;
        m_Pressed = true;
        m_OnDown.Invoke();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!m_Pressed) return;
        m_Pressed = false;
        m_OnUp.Invoke();
    }

    // While held the button reports a full press every frame.
    void Update()
    {
        if (m_Pressed && Usable) m_OnPressedValue.Invoke(1f);
    }
}

public static class ETCInput
{
    static readonly Dictionary<string, ETCBase> s_Controls = new Dictionary<string, ETCBase>();

    internal static void Register(ETCBase c) => s_Controls[c.name] = c;
    internal static void Unregister(ETCBase c) { if (s_Controls.TryGetValue(c.name, out var x) && x == c) s_Controls.Remove(c.name); }

    static ETCBase Get(string name)
    {
        if (s_Controls.TryGetValue(name, out var c) && c != null) return c;
        foreach (var o in Object.FindObjectsOfType<ETCBase>(true)) if (o.name == name) return o;
        Debug.LogWarning("ETCInput: no control named " + name);
        return null;
    }

    public static void SetControlVisible(string ctrlName, bool value) => Get(ctrlName)?.SetVisible(value);
    public static void SetControlActivated(string ctrlName, bool value) { var c = Get(ctrlName); if (c != null) c.activated = value; }

    public static void SetControlSprite(string ctrlName, Sprite spr, Color color = default)
    {
        var img = Get(ctrlName)?.GetComponent<Image>();
        if (img == null) return;
        img.sprite = spr;
        img.color = color;
    }

    public static void SetJoystickThumbSprite(string ctrlName, Sprite spr, Color color = default)
    {
        var j = Get(ctrlName) as ETCJoystick;
        var img = j != null && j.thumb != null ? j.thumb.GetComponent<Image>() : null;
        if (img == null) return;
        img.sprite = spr;
        img.color = color;
    }
}
