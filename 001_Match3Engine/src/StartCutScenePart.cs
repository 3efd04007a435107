/*
 * Queues the event's start cut scene when a level or quest is completed or progress is loaded,
 * until a play succeeds and marks it started. The started state is stored in, and restored from,
 * the Started part flag of the save item.
 */
using UnityEngine;
using Zenject;



public class StartCutScenePart : CutScenePart
{
    public bool         IsNeedToShowPopupWindow;

    private bool        _isStarted;
    
    // ----------------------------------------------
    // PUBLIC METHODS
    // ----------------------------------------------

    public override void ApplyData(SpecialEventSaveItem specialEventSaveItem)
    {
        base.ApplyData(specialEventSaveItem);

        _isStarted = specialEventSaveItem.CheckPartFlags(PartsFlags.Started);
    }

    public override void UpdateData(SpecialEventSaveItem specialEventSaveItem)
    {
        base.UpdateData(specialEventSaveItem);

        specialEventSaveItem.SetPartFlags(PartsFlags.Started, _isStarted);
    }

    public override void OnGameEvent(GameEventArgs args)
    {
        base.OnGameEvent(args);

        switch (args.eventType) {
            case GameEventType.LevelCompleted:
            case GameEventType.QuestCompleted:
            case GameEventType.ProgressLoaded: CheckFUE(); break;
        }
    }
    
    // ----------------------------------------------
    // DIRECT METHODS
    // ----------------------------------------------

    private void CheckFUE()
    {
        if (!_isStarted) {
            PlayCutSceneQueued(res => {
                // A failed play leaves the flag unset, so the next qualifying event queues the
                // scene again.
                if (res) {
                    _isStarted = true;
                }

                if (!IsNeedToShowPopupWindow) {
                    return;
                }

                // The popup is requested whenever this option is set, even after a failed play.
                EventItem.GetSpecialEventPopup();
            });
        }
    }
}
