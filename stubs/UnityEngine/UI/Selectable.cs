// Engine stand-in: UnityEngine.UI controls (Selectable, Button, Toggle, Slider, InputField, Dropdown) whose events fire when used.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler
    {
        [SerializeField] bool m_Interactable = true;

        public bool interactable { get => m_Interactable; set => m_Interactable = value; }

        public virtual bool IsInteractable() => m_Interactable && CanvasGroup.Allows(transform, false);

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            // Unity selects only on the left button and only when an event system exists; this
            // stub selects on any button.
            if (IsActive() && IsInteractable()) EventSystem.current.SetSelectedGameObject(gameObject);
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        readonly ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick => m_OnClick;

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (IsActive() && IsInteractable()) m_OnClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] bool m_IsOn = true;
        [SerializeField] ToggleGroup m_Group;
        readonly ToggleEvent m_OnValueChanged = new ToggleEvent();
        public ToggleEvent onValueChanged => m_OnValueChanged;

        protected override void OnEnable()
        {
            if (m_Group == null) return;
            if (!m_Group.m_Toggles.Contains(this)) m_Group.m_Toggles.Add(this);
            if (m_IsOn) m_Group.NotifyToggleOn(this);
        }

        protected override void OnDisable() => m_Group?.m_Toggles.Remove(this);

        // In an active group, turning on turns the group's others off; the last one on stays on unless the group allows switch-off.
        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (m_Group != null && m_Group.isActiveAndEnabled && IsActive() && (m_IsOn || !m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this);
                }
                m_OnValueChanged.Invoke(m_IsOn);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable()) isOn = !isOn;
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] bool m_AllowSwitchOff;
        internal readonly List<Toggle> m_Toggles = new List<Toggle>();

        public bool allowSwitchOff { get => m_AllowSwitchOff; set => m_AllowSwitchOff = value; }

        public bool AnyTogglesOn() => m_Toggles.Exists(t => t.isOn);

        public void NotifyToggleOn(Toggle toggle)
        {
            // Unity first throws if the toggle is not in this group; this stub does no such check.
            foreach (var t in m_Toggles.ToArray()) if (t != toggle) t.isOn = false;
        }
    }

    public class Slider : Selectable, IDragHandler
    {
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] float m_Value;
        readonly SliderEvent m_OnValueChanged = new SliderEvent();
        public SliderEvent onValueChanged => m_OnValueChanged;

        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value); } }

        // The value stays between 0 and maxValue; a change is reported to onValueChanged.
        public float value { get => m_Value; set => Set(value); }

        void Set(float input)
        {
            // Unity's slider has an adjustable minimum and whole-number rounding; here the minimum
            // is fixed at 0.
            float v = Mathf.Clamp(input, Mathf.Min(0f, m_MaxValue), Mathf.Max(0f, m_MaxValue));
            if (v == m_Value) return;
            m_Value = v;
            m_OnValueChanged.Invoke(v);
        }

        // A drag across the slider's width moves it over its whole range.
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) return;
            var rt = transform as RectTransform;
            // Unity sets the value from where the pointer sits on the track, and only for the left
            // button; this stub adds the drag's movement.
            if (rt != null && rt.rect.width > 0f) value += eventData.delta.x / rt.rect.width * m_MaxValue;
        }
    }

    public class InputField : Selectable, IPointerClickHandler
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }

        [SerializeField] string m_Text = "";
        bool m_Focused;
        readonly OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        readonly SubmitEvent m_OnEndEdit = new SubmitEvent();

        public OnChangeEvent onValueChanged => m_OnValueChanged;
        public SubmitEvent onEndEdit => m_OnEndEdit;

        public string text
        {
            get => m_Text;
            set
            {
                string v = value ?? "";
                if (v == m_Text) return;
                m_Text = v;
                m_OnValueChanged.Invoke(v);
            }
        }

        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable()) return;
            m_Focused = true;
            EventSystem.current.SetSelectedGameObject(gameObject);
        }

        public virtual void OnPointerClick(PointerEventData eventData) => ActivateInputField();

        // Leaving an active field ends the edit, which is when onEndEdit reports the text.
        protected override void OnDisable()
        {
            if (!m_Focused) return;
            m_Focused = false;
            m_OnEndEdit.Invoke(m_Text);
        }
    }

    /// <summary>
    /// Unity's dropdown opens its option list on click; this stub has no list and changes value
    /// only through the value property.
    /// </summary>
    public class Dropdown : Selectable
    {
        public class DropdownEvent : UnityEvent<int> { }

        [SerializeField] List<string> m_Options = new List<string>();
        [SerializeField] int m_Value;
        readonly DropdownEvent m_OnValueChanged = new DropdownEvent();

        public DropdownEvent onValueChanged => m_OnValueChanged;

        // Picking another option reports its index to onValueChanged.
        public int value
        {
            get => m_Value;
            set
            {
                int v = Mathf.Clamp(value, 0, Math.Max(0, m_Options.Count - 1));
                if (v == m_Value) return;
                m_Value = v;
                m_OnValueChanged.Invoke(v);
            }
        }

        public void AddOptions(List<string> options) => m_Options.AddRange(options);

        public void ClearOptions()
        {
            m_Options.Clear();
            m_Value = 0;
        }
    }
}
