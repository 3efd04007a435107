/*
 * The player's input on the board: each frame the device's pointer (down, move, up) is turned into
 * world points and handed to the input adapter, which finds the slot under it and tells of presses,
 * clicks and swipes; those go to the slot with the current visitor (the default one plays the
 * game; a booster's visitor, the hammer's, takes its place while it is in use). While the input is
 * locked (a popup is open, a tutorial step waits) the pointer is left alone.
 */
using Core.InputModule;
using Core.InputModule.DeviceHandlers;
using Core.InputModule.GameHandlers;
using UnityEngine;

namespace Match3Engine
{
    public class ControlAssistant : MonoSingleton<ControlAssistant>
    {
        private readonly IDeviceHandler _deviceHandler = new DesktopHandler();
        private readonly DeviceToGameInputAdapter _adapter = new DeviceToGameInputAdapter();
        private IHandlerVisitor _visitor;
        private int _locks;

        protected override void Init()
        {
            _deviceHandler.OnPointerDown += p => _adapter.PointerDown(ToWorld(p));
            _deviceHandler.OnPointerMove += p => _adapter.PointerMove(ToWorld(p));
            _deviceHandler.OnPointerUp += p => _adapter.PointerUp(ToWorld(p));
            _adapter.OnGameHandlerDown += handler => handler.HandleDown(_visitor);
            _adapter.OnGameHandlerUp += handler => handler.HandleUp(_visitor);
            _adapter.OnGameHandlerClick += handler => handler.HandleClick(_visitor);
            _adapter.OnGameHandlerSwap += (handler, side) => handler.HandleSwap(_visitor, side);
            _adapter.OnGameHandlerMove += (handler, position, side) => handler.HandleMove(_visitor, position, side);
            SetVisitor(DefaultHandlerVisitor.GetInstance());
        }

        private void Update()
        {
            if (!IsInputLocked())
            {
                _deviceHandler.Handle();
            }
        }

        private static Vector3 ToWorld(Vector3 screenPoint)
        {
            Camera camera = Camera.main;
            return camera != null ? camera.ScreenToWorldPoint(screenPoint) : screenPoint;
        }

        public void SetVisitor(IHandlerVisitor visitor)
        {
            if (_visitor == visitor)
            {
                return;
            }
            if (_visitor != null)
            {
                _visitor.OnDeactivate();
            }
            _visitor = visitor;
            if (_visitor != null)
            {
                _visitor.OnActivate();
            }
        }

        public T GetCurrentVisitor<T>() where T : class, IHandlerVisitor
        {
            return _visitor as T;
        }

        public void LockInput()
        {
            _locks++;
        }

        public void UnlockInput()
        {
            if (_locks > 0)
            {
                _locks--;
            }
        }

        public bool IsInputLocked()
        {
            return _locks > 0;
        }
    }
}
