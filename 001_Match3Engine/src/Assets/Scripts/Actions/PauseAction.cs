/*
 * Waits either Duration seconds or until the accept button on the dialog named CharacterDialog is
 * clicked. Start picks the mode, and Update or the button callback finishes the action.
 */
namespace Assets.Scripts.Actions {
  public class PauseAction : ScActionBase {
    public float  Duration;
    public bool WaitForAnyKey;
    private float   _endTime;

    public PauseAction() {
    }

    public override void Start() {
      base.Start();

      if (WaitForAnyKey) {
        var dialog = ManagerLocator.Get<IDialogManager>().GetDialog<CharacterDialog>("CharacterDialog");
        dialog.ShowAcceptButton(OnAcceptButtonClick);
      } else {
        _endTime = UnityEngine.Time.time + Duration;
      }
    }

    public override void Finish() {
      base.Finish();
    }

    public override void Update() {
      if (WaitForAnyKey) return;
      // Strict comparison, so with start 10 and Duration 2 it finishes on the first frame after
      // 12.
      if (_endTime < UnityEngine.Time.time) Finish();
    }

    public override void ForceFinish() {
      base.ForceFinish();
    }

    private void OnAcceptButtonClick() {
      Finish();
    }
  }
}
