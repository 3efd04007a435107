/*
 * A tournament offer's pack with the condition under which it is offered (TournamentOfferPart: the
 * first pack whose condition holds, or that has none).
 */
using System;
using Assets.Scripts.Cutscene;

namespace TournamentOffer
{
    [Serializable]
    public class ConditionPackData
    {
        public ConditionNode condition;

        public Products.ProductRewardPack pack;
    }
}
