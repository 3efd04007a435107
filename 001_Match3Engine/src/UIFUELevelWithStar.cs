/*
 * Adds per-stage handling on top of the base stage switch, but only for stage indexes 0 and 1; any
 * other index gets just the base behavior.
 */
using Assets.Scripts.Core;
using UnityEngine;

public class UIFUELevelWithStar : UIRichFUEObject
{
    public override void SwitchStage(int stageIndex)
    {
        // The base switch runs first so its stage change is in effect before the handler for that
        // index runs.
        base.SwitchStage(stageIndex);
        switch (stageIndex)
        {
            case 0:
                OnSwitchStage0();
                break;

            case 1:
                OnCloseWindow();
                break;
        }
    }

    private void OnSwitchStage0()
    {
    }

    private void OnSwitchStage1()
    {
    }

    private void OnCloseWindow()
    {
    }
}
