
/*
 * Highlights the event dialog's start button and, on StartGame, closes the guide then presses
 * accept on the dialog cached in stage 0.
 */
namespace VD2020 {
	public class VDFUEStartGame : UIRichFUEObject {
		public FUERectangleMask startButton;

		private VDDialog _vdDialog;

		public override void SwitchStage(int stageIndex) {
			base.SwitchStage(stageIndex);
			switch (stageIndex) {
				case 0:
					_vdDialog = ManagerLocator.Get<IDialogManager>().GetDialogByName<VDDialog>("VDDialog");

					startButton.rectangleRect = _vdDialog.GetStartButtonRect();
					break;

			}
		}

		public void StartGame() {
			_fueWindow.CloseWindow();
			_vdDialog.OnAcceptButtonClick();
		}
	}
}
