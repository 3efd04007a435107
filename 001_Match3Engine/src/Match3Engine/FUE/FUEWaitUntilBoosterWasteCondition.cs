/*
 * A condition that records the booster count when Wait starts and finishes once the count falls
 * below that value, then restores the default input handler. For example, starting at 3, it
 * finishes when the count reaches 2 or less.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Core.InputModule.GameHandlers;
using UnityEngine;

namespace Match3Engine.FUE
{
    [Serializable]
    public class FUEWaitUntilBoosterWasteCondition : FUECondition
    {
        [SerializeField] protected BoosterType boosterType;

        public override IEnumerator Wait()
        {
            isFinished = false;
            int boosterCount = GameController.Instance.GetBoosterCount(boosterType);

            yield return new WaitUntil(() => GameController.Instance.GetBoosterCount(boosterType) < boosterCount);
            ControlAssistant.Instance.SetVisitor(DefaultHandlerVisitor.GetInstance());

            isFinished = true;
        }
    }
}
