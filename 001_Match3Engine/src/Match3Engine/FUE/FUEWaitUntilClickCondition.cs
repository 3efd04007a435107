/*
 * A condition that finishes when the active tutorial popup closes or after time seconds (default
 * 20), whichever comes first, and always leaves isFinished true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Match3Engine.FUE
{
    [Serializable]
    public class FUEWaitUntilClickCondition : FUECondition
    {
        [SerializeField] protected float time = 20f;

        public override IEnumerator Wait()
        {
            isFinished = false;
            FUEController.fueInProgress.popup.onClose += () => isFinished = true;
            float currentTime = 0f;
            
            yield return new WaitUntil(() =>
            {
                // The timer advances once per WaitUntil poll by Time.deltaTime, so it counts
                // scaled game time.
                currentTime += Time.deltaTime;
                return currentTime >= time || isFinished;
            });

            isFinished = true;
        }
    }
}
