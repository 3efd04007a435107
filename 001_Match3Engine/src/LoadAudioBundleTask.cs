	/// <summary>
	/// Loads the named audio bundle using the inherited initial-bundle behaviour unchanged.
	/// </summary>
	public class LoadAudioBundleTask : LoadInitialBundleTask
	{
		public LoadAudioBundleTask(string bundleName) : base(bundleName)
		{
		}
	}
