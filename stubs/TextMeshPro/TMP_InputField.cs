// Stand-in for TextMeshPro's TMP_InputField: its text, cut to the character limit and passed through
// onValidateInput character by character as the library does when text is set, and onValueChanged when
// it changes. No keyboard is shown.
using System;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable
    {
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        private string _text = "";

        public string text
        {
            get { return _text; }
            set
            {
                value = (value ?? "").Replace("\0", "");
                int count = characterLimit > 0 ? Math.Min(characterLimit, value.Length) : value.Length;
                string newText = "";
                if (onValidateInput == null) newText = value.Substring(0, count);
                else
                {
                    for (int i = 0; i < count; i++)
                    {
                        char c = onValidateInput(newText, newText.Length, value[i]);
                        if (c != '\0') newText += c;
                    }
                }
                if (newText == _text) return;
                _text = newText;
                onValueChanged.Invoke(_text);
            }
        }

        public int characterLimit { get; set; }

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

        public OnValidateInput onValidateInput { get; set; }
    }
}
