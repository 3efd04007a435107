/*
 * Abstract base for the conditions that end a tutorial step. Subclasses run Wait as a coroutine
 * and set isFinished. AutoFinishRoutine sets isFinished after autoChangeStepTime seconds, and
 * ForceFinish sets it only when tapToContinue is true. Callers read the shared isFinished flag.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Match3Engine.FUE
{
    [Serializable]
    public abstract class FUECondition
    {
        /// <summary>
        /// Runtime state only: it is excluded from serialization and hidden in the inspector.
        /// </summary>
        [NonSerialized] [HideInInspector] public bool isFinished;
        public float autoChangeStepTime;
        public bool tapToContinue;

        public abstract IEnumerator Wait();

        public IEnumerator AutoFinishRoutine()
        {
            yield return new WaitForSeconds(autoChangeStepTime);
            isFinished = true;
        }

        public void ForceFinish()
        {
            if (tapToContinue)
            {
                isFinished = true;
            }
        }
    }
}
