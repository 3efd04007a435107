// Stand-in for the Unity engine's InputField: its text, onValueChanged when the text changes, focus (a
// click focuses it) and onEndEdit when it loses focus. No keyboard is shown.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Holds text and focus; a left click or ActivateInputField focuses at once, where Unity's
    /// field waits for its next update and needs a text component with a font.
    /// </summary>
    public class InputField : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        private string _text = "";

        public string text
        {
            get { return _text; }
            set
            {
                value = value ?? "";
                if (value == _text) return;
                _text = value;
                onValueChanged.Invoke(_text);
            }
        }

        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

        public bool isFocused { get; private set; }

        protected override void OnDisable()
        {
            DeactivateInputField();
            base.OnDisable();
        }

        public void ActivateInputField()
        {
            if (IsActive() && IsInteractable()) isFocused = true;
        }

        public void DeactivateInputField()
        {
            if (!isFocused) return;
            isFocused = false;
            onEndEdit.Invoke(_text);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) ActivateInputField();
        }
    }
}
