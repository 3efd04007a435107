/*
 * The UI's text helpers: a text that does not fit its box ends in trailing dots.
 */
using TMPro;

namespace Assets.Scripts.UI.Extensions
{
    public static class TextExtensions
    {
        public static void WrapWithTrailingDots(this TMP_Text text)
        {
            text.overflowMode = TextOverflowModes.Ellipsis;
        }
    }
}
