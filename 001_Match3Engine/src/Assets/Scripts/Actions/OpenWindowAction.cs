/*
 * Opens the dialog named by windowName through the dialog manager when the action starts. Update
 * then finishes the action once no dialog is held or the held one reports closed.
 */
namespace Assets.Scripts.Actions {
  public class OpenWindowAction : ScActionBase {

    public string windowName;

    private UIBaseWindow baseWindow;
    private BaseDialog dialog;

    public OpenWindowAction() {
    }

    public override void Start() {
      base.Start();
      OpenWindow();
    }

    public override void Update() {
      if (dialog == null) {
        // The state check keeps Finish from running again on later frames.
        if (CurrentState != State.Completed) {
          Finish();
        }

        return;
      }

      if (!dialog.IsOpened) {
        Finish();
      }
    }

    private void OpenWindow() {
      ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(windowName, null, new object[0]);
    }

    private void OnCloseJournalWindow(PopupCallbackParameters obj) {
    }
  }
}
