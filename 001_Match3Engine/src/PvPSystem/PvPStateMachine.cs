/*
 * The PvP battle's state machine, the owner of its states: it runs its current state each frame and
 * holds what the states share (whose turn it is, the move's time left, the extra moves made, the player's
 * boosters, the tournament's socket server). A state's event moves it on: SwitchTurnEvent gives the move
 * to the other side's extra-move state; for the other events (waiting for the board's gravity, for the
 * opponent to finish) the states that wait exist nowhere, so the machine leaves the state and stays idle.
 */
using System;
using UnityEngine;

namespace PvPSystem
{
    public class PvPStateMachine : MonoBehaviour
    {
        public const string SWITCH_TURN_EVENT = "SwitchTurnEvent";

        public PlayerExtraMoveState playerExtraMoveState = new PlayerExtraMoveState();

        public OpponentExtraMoveState opponentExtraMoveState = new OpponentExtraMoveState();

        public TournamentPvP tournamentPvP;

        public IBoosterController PlayerBooster = new PvPBoosterController();

        public bool PlayerMoveTurn;

        public float MoveThresholdTime;

        public int PlayerExtraMovesCount;

        public int OpponentExtraMovesCount;

        public event Action<BoosterType> BoosterUsed = delegate { };

        public State CurrentState { get; private set; }

        public void SetState(State state)
        {
            if (CurrentState != null)
            {
                CurrentState.OnExitState();
            }
            CurrentState = state;
            if (state != null)
            {
                state.Owner = this;
                state.OnEnterState();
            }
        }

        public void SendEvent(string eventName)
        {
            Debug.Log("PvP " + eventName);
            SetState(eventName == SWITCH_TURN_EVENT ? (PlayerMoveTurn ? (State)opponentExtraMoveState : playerExtraMoveState) : null);
        }

        public void OnBoosterUse(BoosterType booster)
        {
            BoosterUsed(booster);
        }

        private void Update()
        {
            if (CurrentState != null)
            {
                CurrentState.OnUpdateState(Time.deltaTime);
            }
        }
    }
}
