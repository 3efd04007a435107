/*
 * SpecialEventsController's asking of the game server for the list of the running events.
 */
public partial class SpecialEventsController
{
	partial void LoadServerSettings()
	{
		GameServer.Instance.SpecialEvents.GetSpecialEvents(OnGotSpecialEvents);
	}
}
