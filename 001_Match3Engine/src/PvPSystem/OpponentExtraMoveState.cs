/*
 * Timed state for the opponent's extra move in an online match. It counts time from entry, shows
 * the remaining share of the move time on the HUD and, after the longer disconnect threshold,
 * raises an event to wait for the opponent to finish. The opponent's swaps and double clicks move
 * on to waiting for gravity, and CloseMove switches the turn.
 */
using UnityEngine;
using Match3Engine;
using PvPSystem;
using System;

namespace PvPSystem
{
    public class OpponentExtraMoveState : State
    {
        [SerializeField]
        public float _moveThresholdTime = 10;

        [SerializeField]
        public float _disconnectThresholdTime = 20;

        [NonSerialized]
        public float _timeCounter;

        public override void OnEnterState()
        {
            _timeCounter = 0;
            Owner.PlayerMoveTurn = false;
            Owner.MoveThresholdTime = Mathf.Clamp(_moveThresholdTime - _timeCounter, 0, _moveThresholdTime);
            HUDPvPController hud = (HUDPvPController)MonoSingleton<LevelLoadController>.Instance.HUDGetter;
            hud.SetTurnTime(Owner.MoveThresholdTime / _moveThresholdTime);
            hud.SetTurnOwner(false, true);
        }

        public override void OnUpdateState(float deltaTime)
        {
            _timeCounter += deltaTime;
            // With the default 10 s, after 4 s the remaining time is 6 and the bar shows 0.6; from
            // 10 s it stays 0 while the counter runs on to the 20 s threshold.
            Owner.MoveThresholdTime = Mathf.Clamp(_moveThresholdTime - _timeCounter, 0, _moveThresholdTime);
            HUDPvPController hud = (HUDPvPController)MonoSingleton<LevelLoadController>.Instance.HUDGetter;
            hud.SetTurnTime(Owner.MoveThresholdTime / _moveThresholdTime);
            if (_disconnectThresholdTime <= _timeCounter)
            {
                Owner.SendEvent("WaitOpponentFinishMoveEvent");
            }
        }

        public override void OnExitState()
        {
            Owner.OpponentExtraMovesCount++;
        }

        public override void DoublebClick(int x, int y)
        {
            Owner.SendEvent("WaitGravityEvent");
        }

        public override void Swap(int x, int y, Side side)
        {
            Owner.SendEvent("WaitGravityEvent");
        }

        public override void SpawnBooster(int x, int y, BoosterType booster)
        {
            // A booster resets the counter, giving the opponent the full time again.
            _timeCounter = 0;
        }

        public override void CloseMove()
        {
            Owner.SendEvent("SwitchTurnEvent");
        }
    }
}
