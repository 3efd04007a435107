/*
 * Event part that queues the cut-scene dialog with its configured quest id, only when the current
 * scene is GardenScene.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Cutscene;

namespace VD2020 {
	[NodeGroup("VD2020")]
	public class VDFinishCutScenePart : EventPart {
		[UnityEngine.SerializeField]
		private string _questIdToStart;

		public override void OnInit() {
		}

		public void PlayCutScene() {
			if (GameManager.SceneModule.CurrentScene.Equals("GardenScene")) {
				ManagerLocator.Get<IDialogManager>().OpenInQueue<BaseDialog>("CutSceneDialog", null, new object[] { _questIdToStart });
			}
		}
	}
}
