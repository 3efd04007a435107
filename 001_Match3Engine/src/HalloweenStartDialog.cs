/*
 * Start dialog where the player picks a Halloween character goal, then starts that goal's match-3
 * level or falls back to the regular start window. The character click handler stores the 1-based
 * goal id and moves the play button onto the chosen pedestal. The accept handler writes that id
 * into the shared event item and looks up its level through the event's task logic. Both branches
 * also report the selection to analytics.
 */
using Assets.Scripts.Core;
using Match3Engine;
using UnityEngine;

public class HalloweenStartDialog : BaseDialogEventDialog<HalloweenEventItem> {
    [SerializeField]
    private GameObject _playB;
    [SerializeField]
    private Transform[] _pedistalRoots;
    [SerializeField]
    private GameObject[] _chooseButtons;
    [SerializeField]
    private GameObject[] _selectLights;
    [SerializeField]
    private string[] _characterNames;

    private int _selectedGoal;
    private bool _isAutoOpen;

    protected override void OnOpen(params object[] param) {
        base.OnOpen(param);
        // The third open parameter marks an automatic opening and is later reported to analytics.
        _isAutoOpen = param != null && param.Length > 2 && (bool)param[2];
    }

    public void OnSelectCharacterButtonClick(int tournamentGoalId) {
        if (!IsOpened) return;

        _selectedGoal = tournamentGoalId;

        // Goal ids are 1-based while the arrays are 0-based, so goal 2 selects index 1.
        int fueNum = tournamentGoalId - 1;
        for(int i = 0; i < _chooseButtons.Length; i++) {
            _chooseButtons[i].SetActive(i != fueNum);
        }

        // The loop is bounded by _chooseButtons.Length, so _selectLights must be at least that
        // long.
        for(int i = 0; i < _chooseButtons.Length; i++) {
            _selectLights[i].SetActive(i == fueNum);
        }

        _playB.transform.SetParent(_pedistalRoots[fueNum]);
        _playB.transform.position = _chooseButtons[fueNum].transform.position;
        _playB.SetActive(true);
    }

    public override void OnAcceptButtonClick() {
        if(!IsOpened) return;

        _specialEvent.goalId = _selectedGoal;
        HalloweenMatch3TaskLogic taskLogic = _specialEvent.GetPart<HalloweenMatch3TaskLogic>();
        var fueLevel = taskLogic.GetFueLevel(_selectedGoal);
        if(fueLevel != null) {
            // Clearing IsOpened first makes further button clicks return early while the level
            // loads.
            IsOpened = false;

            // Tops hearts up to one so the level can start even when the player has none.
            if (MonoSingleton<GameController>.Instance.GetHearts() < 1) {
                Assets.Scripts.Core.StorageController.Instance.Progress.Hearts = 1;
            }

            GameManager.Match3Module.PrepareLevel(fueLevel.levelNum, Match3Engine.Match3Type.FUE, (bool res) => {
                if(res) {
                    StorageController.Instance.Progress.AddFUEFlags(ProgressData.FUEFlags.TournamentLevelCompleted);
                }
            });
            // The wait ends once this dialog is destroyed, because Unity's overloaded equality
            // treats a destroyed object as null.
            GameManager.Match3Module.TryStartMatch3(Close, new WaitUntil(()=> this == null));
        } else {
            // Without a level for the goal, the regular start window opens and this dialog closes.
            GameManager.Match3Module.CurrentMatch3Getter.ShowStartWindow(true);
            Close();
        }

        EventManager.Instance.Call<IHalloweenAnalytics>(x => x.OnHalloweenCharacterSelected(_characterNames[_selectedGoal - 1], _isAutoOpen));
    }

    public void OnInfoButtonClick() {
        if (!IsOpened) return;
        // The hint popup reopens this dialog with the same event once it closes.
        ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(_specialEvent.hintPopupName, (PopupCallbackParameters x) => {
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(nameId, null, _specialEvent);
        });
        Close();
    }
}
