/*
 * Polls the left mouse button whenever Handle runs and turns its press, drag and release into
 * pointer events that carry screen-space mouse positions. Handle must run once per frame, or
 * Unity's per-frame button-down and button-up flags are missed.
 */
using UnityEngine; 
using UnityEngine.Events;

namespace Core.InputModule.DeviceHandlers
{
    public sealed class DesktopHandler : IDeviceHandler
    {
        public event UnityAction<Vector3> OnPointerDown;
        public event UnityAction<Vector3> OnPointerMove;
        public event UnityAction<Vector3> OnPointerUp;

        private Vector3 _lastPointerPosition = Vector3.zero;
        private const int _handledMouseButtonNumber = 0;
    
        public void Handle()
        {
            if (Input.GetMouseButtonDown(_handledMouseButtonNumber))
            {
                _lastPointerPosition = Input.mousePosition;
                if (OnPointerDown != null)
                    OnPointerDown(_lastPointerPosition);
            }
            if (Input.GetMouseButton(_handledMouseButtonNumber))
            {
                // On the press frame the stored position equals the current one, so no move event
                // fires with the down event. Later moves fire only when the cursor has actually
                // shifted.
                if (0f < (_lastPointerPosition-Input.mousePosition).magnitude)
                {
                    _lastPointerPosition = Input.mousePosition;
                    if (OnPointerMove != null)
                        OnPointerMove(_lastPointerPosition);
                }
            }
            if (Input.GetMouseButtonUp(_handledMouseButtonNumber))
            {
                if (OnPointerUp != null)
                    OnPointerUp(Input.mousePosition);
            }
        }
    }   
}
