// Stand-in for the Unity engine's EventSystem: the current event system and its selected object. The
// player's `click` command sends pointer clicks to the handlers of the object it names.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        private static EventSystem _current;

        public static EventSystem current
        {
            get { return _current; }
            set { _current = value; }
        }

        public GameObject currentSelectedGameObject { get; private set; }

        public bool alreadySelecting { get { return false; } }

        public int pixelDragThreshold { get; set; } = 10;

        protected virtual void OnEnable()
        {
            if (_current == null) _current = this;
        }

        protected virtual void OnDisable()
        {
            if (_current == this) _current = null;
        }

        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) { currentSelectedGameObject = selected; }

        public bool IsPointerOverGameObject() { return false; }

        public bool IsPointerOverGameObject(int pointerId) { return false; }
    }
}
