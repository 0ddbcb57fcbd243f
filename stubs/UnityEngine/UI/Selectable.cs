// Stand-in for the Unity engine (UI): UnityEngine.UI controls — Selectable, Button, Toggle, Slider,
// Scrollbar, Dropdown, InputField and ContentSizeFitter. Controls hold their state and fire their
// events as Unity does; there is no drawing and no layout.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    [RequireComponent(typeof(RectTransform))]
    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        // As in Unity: a left click on an active, interactable button invokes onClick.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            if (!enabled || !gameObject.activeInHierarchy || !interactable)
                return;
            onClick.Invoke();
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public bool isOn { get; set; } = true;

        public ToggleEvent onValueChanged { get; } = new ToggleEvent();

        // As in Unity: a left click on an active, interactable toggle flips it and tells the listeners.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            if (!enabled || !gameObject.activeInHierarchy || !interactable)
                return;
            isOn = !isOn;
            onValueChanged.Invoke(isOn);
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Slider : Selectable
    {
        private float m_MinValue;
        private float m_MaxValue = 1f;
        private float m_Value;

        // As in Unity, the value stays inside [minValue, maxValue], also when a bound moves.
        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue); }
        }

        public float minValue
        {
            get { return m_MinValue; }
            set { m_MinValue = value; this.value = m_Value; }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; this.value = m_Value; }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Scrollbar : Selectable
    {
        private float m_Value;

        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp01(value); }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text { get; set; }
        }

        public class DropdownEvent : UnityEvent<int>
        {
        }

        private List<OptionData> m_Options = new List<OptionData>();
        private int m_Value;

        public List<OptionData> options
        {
            get { return m_Options; }
            set { m_Options = value; }
        }

        public DropdownEvent onValueChanged { get; } = new DropdownEvent();

        // As in Unity: clamped to the options, kept while there are none, and onValueChanged fires
        // only when the value changes.
        public int value
        {
            get { return m_Value; }
            set
            {
                int v = Mathf.Clamp(value, 0, options.Count - 1);
                if (v == m_Value || options.Count == 0)
                    return;
                m_Value = v;
                onValueChanged.Invoke(m_Value);
            }
        }

        public void AddOptions(List<OptionData> options)
        {
            this.options.AddRange(options);
        }

        // Resets the value to 0 without firing onValueChanged, as Unity does.
        public void ClearOptions()
        {
            options.Clear();
            m_Value = 0;
        }
    }

    public class InputField : Selectable
    {
        private string m_Text = string.Empty;

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class ContentSizeFitter : UIBehaviour
    {
        // Only resizes the rect to its laid-out content; there is no layout here.
        public virtual void SetLayoutVertical()
        {
        }
    }
}
