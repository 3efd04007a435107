	/// <summary>
	/// After the base post-action, switches again to the current language and updates localized
	/// elements.
	/// </summary>
	public class LoadSettingsBundleTask : LoadInitialBundleTask
	{
		public LoadSettingsBundleTask(string bundleName) : base(bundleName)
		{
		}

		public override void DoPostAction()
		{
			base.DoPostAction();


			Language.SwitchLanguage(Language.CurrentLanguage());
			LocalizationUtils.UpdateILocalize();
		}
	}
