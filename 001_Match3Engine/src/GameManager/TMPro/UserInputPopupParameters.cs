/*
 * Plain data holder for popup prompt text, a character limit and an initial value.
 */
using UnityEngine;

namespace GameManager.TMPro
{
    public class UserInputPopupParameters
    {
        public string Text { get; set; }
        public int CharacterLimit { get; set; }
        public string InitialValue { get; set; }
    }
}
