/*
 * A condition that finishes when the in-progress tutorial popup raises onComplete; each run of
 * Wait adds a new handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Match3Engine.FUE
{
    [Serializable]
    public class FUEWaitUntilButtonClickedCondition : FUECondition
    {
        public override IEnumerator Wait()
        {
            isFinished = false;
            FUEController.fueInProgress.popup.onComplete += () => isFinished = true;
            
            yield return new WaitUntil(() => isFinished);
        }
    }
}
