// Stand-in for the Unity engine's PointerEventData: where and how the pointer pressed, dragged or clicked.
namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left,
            Right,
            Middle
        }

        public enum FramePressState
        {
            Pressed,
            Released,
            PressedAndReleased,
            NotChanged
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public InputButton button { get; set; }

        public Vector2 position { get; set; }

        public Vector2 delta { get; set; }

        public Vector2 pressPosition { get; set; }

        public int pointerId { get; set; } = -1;

        public int clickCount { get; set; }

        public float clickTime { get; set; }

        public bool dragging { get; set; }

        public bool eligibleForClick { get; set; }

        public bool useDragThreshold { get; set; }

        public GameObject pointerPress { get; set; }

        public GameObject rawPointerPress { get; set; }

        public GameObject pointerDrag { get; set; }

        public GameObject pointerEnter { get; set; }

        public Vector2 scrollDelta { get; set; }

        // The camera of the canvas that the pointer pressed on: none for a screen-space (overlay) canvas.
        public Camera pressEventCamera { get; set; }
    }
}
