// Stand-in for the Unity engine's BaseEventData: an event's system, selected object and used flag.
namespace UnityEngine.EventSystems
{
    public class AbstractEventData
    {
        protected bool m_Used;

        public virtual void Use() { m_Used = true; }

        public virtual void Reset() { m_Used = false; }

        public virtual bool used { get { return m_Used; } }
    }

    public class BaseEventData : AbstractEventData
    {
        private readonly EventSystem _eventSystem;

        public BaseEventData(EventSystem eventSystem) { _eventSystem = eventSystem; }

        public GameObject selectedObject
        {
            // With no event system this stub's getter gives null, where Unity's dereferences it
            // and throws.
            get { return _eventSystem != null ? _eventSystem.currentSelectedGameObject : null; }
            set { if (_eventSystem != null) _eventSystem.SetSelectedGameObject(value, this); }
        }
    }
}
