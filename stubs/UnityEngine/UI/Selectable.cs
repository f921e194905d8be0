// Stand-in for UnityEngine.UI's Selectable, Button, Toggle, ToggleGroup and InputField (Unity is not on
// this machine): pointer events select them, a click presses a Button (onClick) or flips a Toggle
// (onValueChanged), when interactable and active; InputField keeps its text under its content type.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {

        bool m_Interactable = true;
        Graphic m_TargetGraphic;
        protected bool isPointerInside { get; set; }
        protected bool isPointerDown { get; set; }
        protected bool hasSelection { get; set; }
        /// <summary>Interactable, and every CanvasGroup above it lets it be.</summary>
        internal virtual bool IsInteractable() { return m_Interactable && CanvasGroup.Allow(transform, g => g.interactable); }

        /// <summary>Like the editor does for a scene object, the target graphic is the object's own graphic.</summary>
        protected override void Awake()
        {
            base.Awake();
            UIScreen.Rect(this);
            if (m_TargetGraphic == null) m_TargetGraphic = gameObject.GetComponents<Graphic>().FirstOrDefault();
        }
        protected override void OnDisable() { isPointerInside = isPointerDown = hasSelection = false; base.OnDisable(); }
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (IsInteractable()) EventSystem.current.SetSelectedGameObject(gameObject, eventData);
            isPointerDown = true;
        }
        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) isPointerDown = false;
        }
        public virtual void OnPointerEnter(PointerEventData eventData) { isPointerInside = true; }
        public virtual void OnPointerExit(PointerEventData eventData) { isPointerInside = false; }
        public virtual void OnSelect(BaseEventData eventData) { hasSelection = true; }
        public virtual void OnDeselect(BaseEventData eventData) { hasSelection = false; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        void Press()
        {
            if (!IsActive() || !IsInteractable()) return;
            m_OnClick.Invoke();
        }
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            Press();
        }
        internal override string Describe() { return enabled && IsInteractable() ? "[button]" : "[button] (disabled)"; }
    }

    internal class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] internal class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        ToggleGroup m_Group;
        bool m_IsOn;
        internal bool isOn { get { return m_IsOn; } set { Set(value, true); } }
        internal void SetIsOnWithoutNotify(bool value) { Set(value, false); }

        protected override void OnEnable() { base.OnEnable(); SetToggleGroup(m_Group, false); }
        protected override void OnDisable() { SetToggleGroup(null, false); base.OnDisable(); }

        void SetToggleGroup(ToggleGroup newGroup, bool setMemberValue)
        {
            if (m_Group != null) m_Group.UnregisterToggle(this);
            if (setMemberValue) m_Group = newGroup;
            if (newGroup != null && IsActive()) newGroup.RegisterToggle(this);
            if (newGroup != null && m_IsOn && IsActive()) newGroup.NotifyToggleOn(this);
        }

        /// <summary>In an active group that does not allow all off, the last toggle on stays on.</summary>
        void Set(bool value, bool sendCallback)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (m_Group != null && IsActive() && (m_IsOn || !m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
            {
                m_IsOn = true;
                m_Group.NotifyToggleOn(this, sendCallback);
            }
            if (sendCallback) onValueChanged.Invoke(m_IsOn);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (!IsActive() || !IsInteractable()) return;
            isOn = !isOn;
        }
        internal override string Describe() { return m_IsOn ? "on" : "off"; }
    }

    internal class ToggleGroup : UIBehaviour
    {
        readonly List<Toggle> m_Toggles = new List<Toggle>();
        internal bool allowSwitchOff { get; set; }

        internal void RegisterToggle(Toggle toggle) { if (!m_Toggles.Contains(toggle)) m_Toggles.Add(toggle); }
        internal void UnregisterToggle(Toggle toggle) { m_Toggles.Remove(toggle); }
        /// <summary>Turns the group's other toggles off.</summary>
        internal void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            if (toggle == null || !m_Toggles.Contains(toggle)) throw new ArgumentException("Toggle " + toggle + " is not part of ToggleGroup " + this);
            foreach (Toggle t in m_Toggles.ToArray())
            {
                if (t == toggle) continue;
                if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false);
            }
        }
        internal bool AnyTogglesOn() { return m_Toggles.Any(t => t.isOn); }
    }

    public class InputField : Selectable
    {
        internal enum ContentType { Standard, Password }
        internal enum LineType { SingleLine }
        internal enum CharacterValidation { None, Integer, Decimal, Alphanumeric, Name, EmailAddress }
        [Serializable] internal class SubmitEvent : UnityEvent<string> { }
        [Serializable] internal class OnChangeEvent : UnityEvent<string> { }

        string m_Text = "";
        ContentType m_ContentType;
        Graphic m_Placeholder;
        Text m_TextComponent;
        internal SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        internal OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        internal int characterLimit { get; set; }
        internal LineType lineType { get; set; }
        internal CharacterValidation characterValidation { get; set; }
        internal bool isFocused { get; private set; }

        /// <summary>Setting it validates the characters for the content type and limit, updates the label and sends onValueChanged.</summary>
        public string text { get { return m_Text; } set { SetText(value, true); } }

        void SetText(string value, bool sendCallback)
        {
            value = (value ?? "").Replace("\0", "");
            if (lineType == LineType.SingleLine) value = value.Replace("\n", "").Replace("\t", "");
            var sb = new StringBuilder();
            foreach (char c in value)
            {
                if (characterLimit > 0 && sb.Length >= characterLimit) break;
                if (Valid(sb.ToString(), c)) sb.Append(c);
            }
            string t = sb.ToString();
            if (t == m_Text) return;
            m_Text = t;
            UpdateLabel();
            if (sendCallback) onValueChanged.Invoke(m_Text);
        }

        bool Valid(string before, char c)
        {
            switch (characterValidation)
            {
                case CharacterValidation.Integer: return char.IsDigit(c) || c == '-' && before.Length == 0;
                case CharacterValidation.Decimal: return char.IsDigit(c) || c == '-' && before.Length == 0 || c == '.' && !before.Contains('.');
                case CharacterValidation.Alphanumeric: return c >= 'A' && c <= 'Z' || c >= 'a' && c <= 'z' || c >= '0' && c <= '9';
                case CharacterValidation.Name: return char.IsLetter(c) || c == '\'' || c == ' ' && before.Length > 0 && before[before.Length - 1] != ' ';
                case CharacterValidation.EmailAddress: return char.IsLetterOrDigit(c) || "!#$%&'*+-/=?^_`{|}~@.".IndexOf(c) >= 0;
                default: return true;
            }
        }

        void UpdateLabel()
        {
            if (m_Placeholder != null) m_Placeholder.enabled = m_Text.Length == 0;
            if (m_TextComponent != null) m_TextComponent.text = m_ContentType == ContentType.Password ? new string('*', m_Text.Length) : m_Text;
        }

        internal void ActivateInputField() { if (IsActive() && IsInteractable()) isFocused = true; }
        /// <summary>Ends editing: onEndEdit gets the text.</summary>
        internal void DeactivateInputField()
        {
            if (!isFocused) return;
            isFocused = false;
            onEndEdit.Invoke(m_Text);
        }
        public override void OnSelect(BaseEventData eventData) { base.OnSelect(eventData); ActivateInputField(); }
        public override void OnDeselect(BaseEventData eventData) { DeactivateInputField(); base.OnDeselect(eventData); }
        protected override void OnDisable() { DeactivateInputField(); base.OnDisable(); }

        internal override string Describe() { return enabled ? "input=\"" + m_Text.Replace("\n", "\\n") + "\"" : null; }
    }
}
