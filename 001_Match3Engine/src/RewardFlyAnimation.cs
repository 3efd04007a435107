/*
 * The reward flights that RewardAnimController plays (GetDefaultFlyAnim): each flight in play is the
 * list of its elements' sequences, whose target is the flying element.
 */
using System.Collections.Generic;
using DG.Tweening;

public class RewardFlyAnimation
{
    public readonly HashSet<List<Sequence>> AllAnimSequencesSet = new HashSet<List<Sequence>>();
}
