/*
 * Trigger-offer condition node that reacts to a tournament position crossing a configured
 * threshold, comparing the previous position with the current one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Cutscene
{
    [Serializable]
    [NodeGroup("TriggerOffers")]
    public class TournamentPositionCondition : ConditionNode
    {
        [SerializeField] private List<string> _tournamentsId;

        [SerializeField] private int position;

        [SerializeField] private bool _loose = true;

        public override void Update()
        {
            // Every available tournament with a part overwrites the state, so the last matching id
            // wins; with none, the previous state is left unchanged.
            for (int i = 0; i < _tournamentsId.Count; i++)
            {
                if (MonoSingleton<GameController>.Instance.SpecialEvents.GetSpecialItemById(_tournamentsId[i]) is
                        TournamentEventItem
                        tournamentItem
                    && tournamentItem != null
                    && tournamentItem.IsAvailable())
                {
                    var part = tournamentItem.GetPart<TournamentPart>();

                    if (part != null)
                    {
                        // With position 10, loose is true for LastPosition 8 and Position 12;
                        // otherwise it is true for LastPosition 12 and Position 9.
                        _state = _loose ?
                            part.LastPosition <= position && part.Position > position :
                            part.LastPosition > position && !(part.Position > position);
                    }
                }
            }
        }
    }
}
