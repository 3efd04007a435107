/*
 * Turns pointer down, move and release positions into game events for the IGameInputHandler found
 * under each point by a 2D physics raycast. PointerDown keeps the pressed handler and its position
 * in _pressedHandlerData. PointerMove raises at most one swap per press once the drag passes
 * MOVE_STEP. PointerUp raises an up event, adds a click when the press ends on the same handler
 * without a swap, and then clears the state.
 */
using UnityEngine;
using UnityEngine.Events;
using Core.InputModule.GameHandlers;
using Match3Engine;

namespace Core.InputModule
{
    public class DeviceToGameInputAdapter
    {
        public event UnityAction<IGameInputHandler> OnGameHandlerDown;
        public event UnityAction<IGameInputHandler> OnGameHandlerUp;
        public event UnityAction<IGameInputHandler> OnGameHandlerClick;
        public event UnityAction<IGameInputHandler, Side> OnGameHandlerSwap;
        public event UnityAction<IGameInputHandler, Vector3, Side> OnGameHandlerMove;

        private const float MOVE_STEP = 0.4f;
        private GameInputHandlerData _pressedHandlerData;

        private class GameInputHandlerData
        {
            public bool swapped;
            public IGameInputHandler handler;
            public Vector3 downPressPosition;
        }

        public void PointerDown(Vector3 worldPosition)
        {
            Vector3 position;
            
            var handler = GetHandler(worldPosition, out position);
            if (handler != null)
            {
                _pressedHandlerData = new GameInputHandlerData
                {
                    swapped = false,
                    handler = handler,
                    downPressPosition = position
                };

                if (OnGameHandlerDown != null)
                    OnGameHandlerDown(handler);
            }
        }

        public void PointerMove(Vector3 worldPosition)
        {
            if (_pressedHandlerData != null)
            {
                // Copies the handler's z so the swipe distance is measured in the x-y plane only.
                worldPosition = new Vector3(worldPosition.x, worldPosition.y, _pressedHandlerData.downPressPosition.z);
                // The delta is taken from the handler's transform position, not the exact press
                // point. For example, a delta of (0.3, -0.5) has length about 0.58, which exceeds
                // 0.4; it is mostly vertical with negative y, so Side.Bottom is sent.
                var swipeDelta = worldPosition - _pressedHandlerData.downPressPosition;
                if (!_pressedHandlerData.swapped && MOVE_STEP < swipeDelta.magnitude)
                {
                    if (OnGameHandlerSwap != null)
                    {
                        if (Mathf.Abs(swipeDelta.x) < Mathf.Abs(swipeDelta.y))
                            OnGameHandlerSwap(_pressedHandlerData.handler, 0f < swipeDelta.y ? Side.Top : Side.Bottom);
                        else
                            OnGameHandlerSwap(_pressedHandlerData.handler, 0f < swipeDelta.x ? Side.Right : Side.Left);
                    }

                    // This line is only reached while swapped is false, so it sets swapped to true
                    // and blocks further swaps and the click until the next press.
                    _pressedHandlerData.swapped = !_pressedHandlerData.swapped;
                }
            }
        }

        public void PointerUp(Vector3 worldPosition)
        {
            Vector3 position;

            var handler = GetHandler(worldPosition, out position);
            if (handler != null)
            {
                if (OnGameHandlerUp != null)
                    OnGameHandlerUp(handler);
                if (_pressedHandlerData != null && 
                    !_pressedHandlerData.swapped && 
                    handler == _pressedHandlerData.handler &&
                    OnGameHandlerClick != null)
                    OnGameHandlerClick(handler);
            }
            // Cleared even when nothing lies under the release point, so a later move cannot reuse
            // a finished press.
            _pressedHandlerData = null;
        }

        private IGameInputHandler GetHandler(Vector3 position, out Vector3 handlerPosition)
        {
            // A zero direction makes the raycast hit only colliders that overlap the point itself.
            var hit = Physics2D.Raycast(position, Vector2.zero);
            var handlerTransform = hit.transform;
            if (handlerTransform)
            {
                handlerPosition = handlerTransform.position;
                return handlerTransform.GetComponent<IGameInputHandler>();
            }
            handlerPosition = position;
            return null;
        }
    }
}
