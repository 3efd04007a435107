/*
 * Trigger-offer condition node that compares a tournament score against a configured threshold.
 * Update checks the listed tournament ids in order, and the first available tournament with a
 * positive score decides the result through the chosen comparison.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Cutscene
{
    [Serializable]
    [NodeGroup("TriggerOffers")]
    public class TournamentGetPointsCondition : ConditionNode
    {
        [SerializeField] private List<string> _tournamentsId;

        [SerializeField] private int points;

        [SerializeField] private CompareOperator _compareType;

        public override void Update()
        {
            // Cleared first, so the state stays false when no listed tournament is available or
            // none has scored yet.
            _state = false;
            for (int i = 0; i < _tournamentsId.Count; i++)
            {
                if (MonoSingleton<GameController>.Instance.SpecialEvents.GetSpecialItemById(_tournamentsId[i]) is
                        TournamentEventItem
                        tournamentItem
                    && tournamentItem != null
                    && tournamentItem.IsAvailable())
                {
                    var part = tournamentItem.GetPart<TournamentPart>();

                    // A score of zero never matches, even for Less, or for Equal with points 0;
                    // such tournaments are skipped and the loop moves on.
                    if (part != null
                        && part.Scores > 0)
                    {
                        // Each case returns, so later ids are not consulted; e.g. Scores 120 with
                        // points 100 and GreaterOrEqual gives true.
                        switch (_compareType)
                        {
                            case CompareOperator.Equal:
                                _state = part.Scores == points;
                                return;
                            case CompareOperator.GreaterOrEqual:
                                _state = part.Scores >= points;
                                return;
                            case CompareOperator.Less:
                                _state = part.Scores < points;
                                return;
                            case CompareOperator.Greater:
                                _state = part.Scores > points;
                                return;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }
                    }
                }
            }
        }
    }
}
