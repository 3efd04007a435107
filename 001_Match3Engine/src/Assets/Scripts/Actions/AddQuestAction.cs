/*
 * Quest action whose forced finish resets the main camera target at default priority and then runs
 * Start.
 */
namespace Assets.Scripts.Actions
{
	public class AddQuestAction : ScActionBase
	{
		public string newQuestName;

		public override void Start()
		{
			base.Start();
		}

		public override void Finish()
		{
			base.Finish();
		}

		public override void ForceFinish()
		{
			var camera = GameController.Instance.GetMainCamera();
			camera.ResetTargetTransform(CameraController.CommandPriority.Default);
			Start();
		}
	}
}
