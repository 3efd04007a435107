/*
 * A condition whose Wait clears isFinished, yields for one frame and then sets it, so it always
 * finishes one frame after starting.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class FUEFinishedCondition : Match3Engine.FUE.FUECondition
{
    public override IEnumerator Wait()
    {
        isFinished = false;
        yield return 0;
        isFinished = true;
    }
}
