/*
 * Timed state for the local player's extra move in an online match. Entry unlocks input and
 * enables the booster button only when a DoubleIcecream booster is owned. Each swap or double
 * click is sent to the socket server as a GameStep, after which the state raises WaitGravityEvent.
 * If the move time runs out, input is locked, and one state threshold later an "N" step is sent
 * and the turn switches.
 */
using UnityEngine;
using Match3Engine;
using System;

namespace PvPSystem
{
    public class PlayerExtraMoveState : State
    {
        [SerializeField]
        public float _moveThresholdTime = 10;

        [SerializeField]
        public float _stateThresholdTime = 1;

        [NonSerialized]
        public float _timeCounter;

        public override void OnEnterState()
        {
            _timeCounter = 0;
            Owner.PlayerMoveTurn = true;
            Owner.MoveThresholdTime = Mathf.Clamp(_moveThresholdTime - _timeCounter, 0, _moveThresholdTime);
            HUDPvPController hud = (HUDPvPController)MonoSingleton<LevelLoadController>.Instance.HUDGetter;
            hud.boosterActivateButton.interactable = Owner.PlayerBooster.Count(BoosterType.DoubleIcecream) > 0;
            hud.SetTurnTime(Owner.MoveThresholdTime / _moveThresholdTime);
            hud.SetTurnOwner(true, true);
            MonoSingleton<ControlAssistant>.Instance.UnlockInput();
        }

        public override void OnUpdateState(float deltaTime)
        {
            _timeCounter += deltaTime;
            Owner.MoveThresholdTime = Mathf.Clamp(_moveThresholdTime - _timeCounter, 0, _moveThresholdTime);
            HUDPvPController hud = (HUDPvPController)MonoSingleton<LevelLoadController>.Instance.HUDGetter;
            hud.SetTurnTime(Owner.MoveThresholdTime / _moveThresholdTime);
            // With the defaults, input locks at 10 s and the "N" step with coordinates 0, 0 is
            // sent at 11 s, the extra second being the state threshold.
            if (_moveThresholdTime <= _timeCounter)
            {
                LockInput();
                if (_moveThresholdTime + _stateThresholdTime <= _timeCounter)
                {
                    WSocket.GameStep step = new WSocket.GameStep(new WSocket.GameInputEvent[] { new WSocket.GameInputEvent("N", 0, 0) });
                    Owner.tournamentPvP.CurrentSocketServer.SendMessage(step);
                    Owner.SendEvent("SwitchTurnEvent");
                }
            }
        }

        public override void OnExitState()
        {
            Owner.PlayerExtraMovesCount++;
            HUDPvPController hud = (HUDPvPController)MonoSingleton<LevelLoadController>.Instance.HUDGetter;
            // The button is disabled on every exit, so it stays off outside the player's move.
            hud.boosterActivateButton.interactable = false;
        }

        public override void DoublebClick(int x, int y)
        {
            LockInput();
            // The double click is sent as two "C" events on the same cell within one step.
            WSocket.GameStep step = new WSocket.GameStep(new WSocket.GameInputEvent[] { new WSocket.GameInputEvent("C", x, y), new WSocket.GameInputEvent("C", x, y) });
            Owner.tournamentPvP.CurrentSocketServer.SendMessage(step);
            Owner.SendEvent("WaitGravityEvent");
        }

        public override void Swap(int x, int y, Side side)
        {
            LockInput();
            // The side enum is sent as its integer value.
            WSocket.GameInputEvent swapEvent = new WSocket.GameInputEvent("S", x, y) { side = (int)side };
            WSocket.GameStep step = new WSocket.GameStep(new WSocket.GameInputEvent[] { swapEvent });
            Owner.tournamentPvP.CurrentSocketServer.SendMessage(step);
            Owner.SendEvent("WaitGravityEvent");
        }

        public override void SpawnBooster(int x, int y, BoosterType booster)
        {
            // Using a booster resets the counter and does not leave the state, so the player gets
            // the full time again for a move.
            _timeCounter = 0;
            Owner.PlayerBooster.Use(booster, 1);
            Owner.OnBoosterUse(booster);
            HUDPvPController hud = (HUDPvPController)MonoSingleton<LevelLoadController>.Instance.HUDGetter;
            hud.boosterActivateButton.interactable = false;
            // The count text always shows the DoubleIcecream count, whichever booster was passed
            // in.
            hud.boosterCountText.text = Owner.PlayerBooster.Count(BoosterType.DoubleIcecream).ToString();
            WSocket.GameInputEvent boosterEvent = new WSocket.GameInputEvent("SB", x, y) { booster = (int)booster };
            WSocket.GameStep step = new WSocket.GameStep(new WSocket.GameInputEvent[] { boosterEvent });
            Owner.tournamentPvP.CurrentSocketServer.SendMessage(step);
        }

        /// <summary>
        /// Does nothing here; in this state only the timeout in OnUpdateState switches the turn.
        /// </summary>
        public override void CloseMove()
        {
        }

        /// <summary>
        /// The guard keeps the current input visitor from being deactivated twice when a timeout
        /// and an action both lock input.
        /// </summary>
        private void LockInput()
        {
            if (!MonoSingleton<ControlAssistant>.Instance.IsInputLocked())
            {
                MonoSingleton<ControlAssistant>.Instance.LockInput();
                MonoSingleton<ControlAssistant>.Instance.GetCurrentVisitor<Core.InputModule.GameHandlers.IHandlerVisitor>().OnDeactivate();
            }
        }
    }
}
