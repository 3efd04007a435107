/*
 * Step data whose position is the world-space centre of the booster panel's target element, read
 * from the HUD each time it is asked.
 */
using System;
using UnityEngine;

namespace Match3Engine.FUE
{
    [Serializable]
    public class FUESearchBoosterPanelStepData : FUESearchItemStepData
    {
        public override Vector2 GetPosition()
        {
            var targetButton = LevelLoadController.Instance.HUDGetter.BoosterPanelTrans.TargetElement;
            return targetButton.TransformPoint(targetButton.rect.center);
        }
    }
}
