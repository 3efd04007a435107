/*
 * A tutorial step is done when the player has made a move (a swap that went through).
 */
using System;
using System.Collections;
using UnityEngine;

namespace Match3Engine.FUE
{
    [Serializable]
    public class FUEWaitUntilMoveCondition : FUECondition
    {
        public override IEnumerator Wait()
        {
            isFinished = false;
            int moves = SessionAssistant.Instance.EventCount;
            yield return new WaitUntil(() => SessionAssistant.Instance.EventCount > moves || isFinished);
            isFinished = true;
        }
    }
}
