/*
 * UIOutOfMovesWindow's part that waits on the bank's popup (UIBankPopup): the bank opened for more
 * coins is told where it was opened from and hides the HUD until it closes.
 */
public partial class UIOutOfMovesWindow
{
	partial void SetBankSource(UIPopupWindow window)
	{
		UIBankPopup bank = (UIBankPopup)window;
		bank.SetSource(AnalyticsUtils.GetLevelSourceTypeId(), "out_of_moves", AnalyticsUtils.GetChallengeId());
		bank.HideHUDAndShowOnClose();
	}
}
