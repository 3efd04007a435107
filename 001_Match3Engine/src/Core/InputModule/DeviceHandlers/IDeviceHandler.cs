/*
 * Device input contract that raises pointer down, move and up events with a Vector3 position, and
 * also exposes a Handle step.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Core.InputModule.DeviceHandlers
{
    public interface IDeviceHandler
    {
        event UnityAction<Vector3> OnPointerDown;
        event UnityAction<Vector3> OnPointerMove;
        event UnityAction<Vector3> OnPointerUp;
        void Handle();
    }
}
