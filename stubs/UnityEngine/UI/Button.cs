// Stand-in for UnityEngine.UI's Button and InputField (Unity is not on this machine): a click on an
// active Button calls its onClick listeners; an InputField keeps the text typed into it.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : UIBehaviour, IPointerDownHandler, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        readonly ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } }

        protected override void Awake() { base.Awake(); UIScreen.Rect(this); }
        /// <summary>A button takes the press itself, so the press is not handed on to its parents.</summary>
        public void OnPointerDown(PointerEventData eventData) { }
        public void OnPointerClick(PointerEventData eventData) { if (IsActive()) m_OnClick.Invoke(); }
        internal override string Describe() { return enabled ? "[button]" : "[button] (disabled)"; }
    }

    public class InputField : UIBehaviour
    {
        string m_Text = "";
        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }

        protected override void Awake() { base.Awake(); UIScreen.Rect(this); }
        internal override string Describe() { return enabled ? "input=\"" + m_Text.Replace("\n", "\\n") + "\"" : null; }
    }
}
