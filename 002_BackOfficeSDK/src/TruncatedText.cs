/*
 * A Text that shortens each assigned string until it fits its rect, checking width or, when
 * _checkHeight is set, height. It removes _truncateStep characters at a time from just before a
 * _tail suffix. The untruncated string is kept, so a change in rect size can truncate it again
 * from the full text.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace BackOfficeSDK
{
    public class TruncatedText : Text
    {
        /// <summary>
        /// Only the setter is overridden, so reading text returns the truncated string, not
        /// _originalText.
        /// </summary>
        public override string text
        {
            set
            {
                _originalText = value;
                string truncatedText = GetTruncatedText(value);
                base.text = truncatedText;
            }
        }

        [SerializeField]
        private string _tail;
        [SerializeField]
        private int _truncateStep = 1;
        [SerializeField]
        private bool _checkHeight;
        [SerializeField]
        private bool _updateOnRectDimensionsChange;

        private string _originalText;

        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();
            // Assigning through the setter again truncates from the full original string, so text
            // that was cut short can grow back when the rect gets wider.
            if (_updateOnRectDimensionsChange && _originalText != null)
            {
                text = _originalText;
            }
        }

        private string GetTruncatedText(string originalText)
        {
            // Text fits into given area.
            if (IsTextFit(originalText))
            {
                return originalText;
            }

            // Text exceed area, we need to truncate it.
            StringBuilder builder = new StringBuilder(originalText.Length + _tail.Length);
            builder.Append(originalText);
            builder.Append(_tail);

            do
            {
                // Remove some number of characters and check for the results.
                builder.Remove(builder.Length - _tail.Length - _truncateStep, _truncateStep);
                string textValue = builder.ToString();
                if (IsTextFit(textValue))
                {
                    return textValue;
                }
            }
            while (builder.Length > _tail.Length + _truncateStep);

            return _tail;
        }

        private bool IsTextFit(string textValue)
        {
            TextGenerationSettings settings = GetGenerationSettings(rectTransform.rect.size);

            if (_checkHeight)
            {
                // The generator's preferred size is divided by pixelsPerUnit to get rect units.
                // The text fits only when that size is strictly smaller than the rect.
                return (cachedTextGeneratorForLayout.GetPreferredHeight(textValue, settings) / pixelsPerUnit) < rectTransform.rect.size.y;
            }
            else
            {
                return (cachedTextGeneratorForLayout.GetPreferredWidth(textValue, settings) / pixelsPerUnit) < rectTransform.rect.size.x;
            }
        }
    }
}
