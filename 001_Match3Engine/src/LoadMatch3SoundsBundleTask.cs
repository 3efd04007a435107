/*
 * In the post-action, after the base step, asks AudioAssistant to load its sounds if an instance
 * exists.
 */
using Match3Engine;

	public class LoadMatch3SoundsBundleTask : LoadInitialBundleTask
	{
		public LoadMatch3SoundsBundleTask(string bundleName) : base(bundleName)
		{
		}

		public override void DoPostAction()
		{
			base.DoPostAction();
			if (AudioAssistant.HasInstance)
			{
				AudioAssistant.Instance.LoadSounds();
			}
		}
	}
