/*
 * Shows an unlocked booster by loading the icon prefab named after its type and placing it in the
 * container. It sends a tutorial analytics event when the icon is set and another when the dialog
 * closes. Escape and the continue button both close it as accepted.
 */
using UnityEngine;

public class BoosterUnlockedDialog : BaseDialog
{
	public RectTransform BoosterContainer;
	private BoosterType _boosterType;
	private RectTransform _boosterIcon;

	protected override void OnOpen(params object[] param)
	{
		// Needs at least one parameter. A null first entry skips SetData, so any earlier icon
		// stays.
		if (param[0] != null)
		{
			SetData((BoosterType) param[0]);
		}
	}

	public void SetData(BoosterType boosterType)
	{
		_boosterType = boosterType;

		// Destroys any earlier icon so that calling this again leaves one icon in the container.
		if (_boosterIcon != null)
			Destroy(_boosterIcon.gameObject);

		_boosterIcon = Instantiate(ResourceManager.GetResource<RectTransform>($"Boosters/{boosterType}"));
		_boosterIcon.SetParent(BoosterContainer, false);
		
        if (AnalyticsController.HasInstance) {
            MonoSingleton<AnalyticsController>.Instance.TutorialSteps.OnCustomEvent(_boosterType.ToString().ToLower());
        }
	}

	public override void TryCloseWindowByEscapeButton()
	{
		OnContinueButtonClick();
	}

	public void OnContinueButtonClick()
	{
		CloseWindow(new PopupCallbackParameters() {CallbackType = PopupCallbackType.Accepted});
	}

	public override void Close() 
    {
        base.Close();
        if (AnalyticsController.HasInstance) {
            // Sends the same event name as when the icon was set, with an extra argument of 1,
            // based on the last booster type set.
            AnalyticsController.Instance.TutorialSteps.OnCustomEvent(_boosterType.ToString().ToLower(), 1);
        }
    }
}
