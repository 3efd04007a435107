/*
 * AnalyticsController's event of the roulette window's opening.
 */
public partial class AnalyticsController
{
	public void OnOpenRouletteWindow(Roulette roulette)
	{
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_CHEST_ID, string.Format(AnalyticsConstants.DTD_VALUE_ROULETTE_ID_FORMAT, roulette.Id));
		AddLevel();
		_sender.Send(AnalyticsConstants.DTD_EVENT_CHEST);
	}
}
