// Stand-in for the Unity engine's Selectable: the base of the UI's controls. A control is interactable
// when it is and the CanvasGroups above it allow it; its sprites for the states are kept as set.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [SelectionBase]
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        public SpriteState spriteState { get; set; }

        public virtual bool IsInteractable() { return interactable && CanvasGroup.AllowsInteraction(gameObject); }
    }

    [Serializable]
    public struct SpriteState
    {
        public Sprite highlightedSprite { get; set; }

        public Sprite pressedSprite { get; set; }

        public Sprite disabledSprite { get; set; }
    }
}
