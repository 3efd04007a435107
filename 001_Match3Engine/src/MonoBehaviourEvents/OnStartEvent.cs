/*
 * Component that raises a UnityEvent from Unity's Start, so handlers wired in the inspector run
 * once at startup.
 */
using UnityEngine;using UnityEngine.Events;
namespace MonoBehaviourEvents
{
    public class OnStartEvent : MonoBehaviour
    {
        public UnityEvent onStart;

        public void Start()
        {
            onStart.Invoke();
        }


    }
}
