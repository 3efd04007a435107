/*
 * A tutorial step's search for the level's moves counter (FUEMovesCountAction): the middle of the
 * HUD's progress panel's moves counter.
 */
using System;
using UnityEngine;

namespace Match3Engine.FUE
{
    [Serializable]
    public class FUESearchMovesCountStepData : FUESearchItemStepData
    {
        public override Vector2 GetPosition()
        {
            var movesCount = LevelLoadController.Instance.HUDGetter.ProgressPanel.movesCountRoot;
            return movesCount.TransformPoint(movesCount.rect.center);
        }
    }
}
