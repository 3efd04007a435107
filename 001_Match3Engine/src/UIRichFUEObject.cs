/*
 * Runs a staged first-use popup that moves to the next stage on a popup click or when the stage's
 * maxTime runs out, and closes the window once past the last stage. SwitchStage stores the index
 * and sets a deadline, and Update checks it each frame, otherwise running an optional action set
 * through SetUpdateAction.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIRichFUEObject : UIFUEObject
{
    private Action _updateAction;
    private int _stageIndex;

    private bool _calculateTimer;
    private float _endTime;

    public override void SwitchStage(int stageIndex)
    {
        _calculateTimer = false;
        if (stageIndex >= stages.Length)
        {
            _fueWindow.CloseWindow();
        }
        else
        {
            _stageIndex = stageIndex;
            base.SwitchStage(stageIndex);
            var curStage = GetcurrentStage();
            if (curStage.maxTime > 0)
            {
                _calculateTimer = true;
                // Example: maxTime 3 entered at Time.time 10 advances on the first frame after 13.
                _endTime = Time.time + curStage.maxTime;
            }
        }
    }

    public FUEObjectStage GetcurrentStage()
    {
        return stages[_stageIndex];
    }

    public void SetUpdateAction(System.Action updateAction, bool callImmediately = true)
    {
        _updateAction = updateAction;
        if (callImmediately && updateAction != null)
        {
            updateAction?.Invoke();
        }
    }

    public void BreakUpdateAction()
    {
        _updateAction = null;
    }

    // Update is called once per frame
    public void Update()
    {
        if (_calculateTimer && Time.time > _endTime)
        {
            // The timer check comes first, so the update action is skipped on the frame a stage
            // expires.
            SwitchStage(_stageIndex + 1);
        }
        else if (_updateAction != null)
        {
            _updateAction.Invoke();
        }
    }

    public override void OnPopupClick()
    {
        SwitchStage(_stageIndex + 1);
    }
}
