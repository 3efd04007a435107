/*
 * A scene object with a trigger collider: it hears what enters and leaves the trigger (the engine's
 * OnTriggerEnter and OnTriggerExit); the objects that derive from it act on it, e.g. playing an
 * animation as a character walks by (OnTriggerAnimatedObjectControll).
 */
using UnityEngine;

namespace QuestsEngine.Triggers
{
    public class TriggeredObject : MonoBehaviour
    {
        protected virtual void OnTriggerEnter(Collider other)
        {
        }

        protected virtual void OnTriggerExit(Collider other)
        {
        }
    }
}
