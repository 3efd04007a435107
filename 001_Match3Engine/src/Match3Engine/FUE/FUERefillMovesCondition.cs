/*
 * A condition whose Wait returns at once and never sets isFinished, leaving that to
 * AutoFinishRoutine or ForceFinish.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Match3Engine.FUE
{
    [Serializable]
    public class FUERefillMovesCondition : FUECondition
    {
        public override IEnumerator Wait()
        {
            yield break;
        }
    }
}
