// Stand-in for the Unity engine's UIBehaviour: the base of the UI's components, with the lifecycle
// messages as virtual methods that the UI classes and the game's subclasses override.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }

        protected virtual void OnEnable() { }

        protected virtual void Start() { }

        protected virtual void OnDisable() { }

        public virtual bool IsActive() { return isActiveAndEnabled; }

        // The engine calls it when the rectangle's size changes; the stand-in's RectTransform does not.
        protected virtual void OnRectTransformDimensionsChange() { }
    }
}
