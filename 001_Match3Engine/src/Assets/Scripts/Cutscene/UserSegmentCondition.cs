/*
 * Trigger-offer condition node that is true when any configured segment number is active in the
 * offer manager; the numbers are passed as decimal strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Cutscene
{
    [Serializable]
    [NodeGroup("TriggerOffers")]
    public class UserSegmentCondition : ConditionNode
    {
        [SerializeField]
        List<int> _segments;

        public override void Update()
        {
            _state = false;
            for (int i = 0; i < _segments.Count; i++)
            {
                if (GameManager.Managers.OfferManagerGetter.IsSegmentActive(_segments[i].ToString()))
                {
                    _state = true;
                    // Stops at the first active segment.
                    break;
                }
            }
        }
    }
}
