/*
 * Preset views keyed by streak logic type, and the icon, button and tooltip references of a pinata
 * UI element, all set in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PinataStreak
{
    [System.Serializable]
    public struct PinataStreakPointDialogPresetData
    {
        public StreakM3LogicType type;
        public GameObject view;
    }

    [System.Serializable]
    public struct PinataUIData
    {
        public Image icon;
        public Button button;
        public RectTransform tooltip;
    }
}
