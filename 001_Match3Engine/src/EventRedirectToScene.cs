/*
 * What the redirect-to-scene dialog takes with it when an event is opened off the garden's scene:
 * the event's opening, to run once the garden is back, and whether the player asked for it (the
 * event's icon clicked) rather than the event opening by itself.
 */
using System;

public class EventRedirectToScene
{
	public readonly Action OnSceneReached;

	public readonly bool UserInitiated;

	public EventRedirectToScene(Action onSceneReached, bool userInitiated)
	{
		OnSceneReached = onSceneReached;
		UserInitiated = userInitiated;
	}
}
