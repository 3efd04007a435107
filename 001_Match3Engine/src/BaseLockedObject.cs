/*
 * An object of the garden's catalogues that the player unlocks (a shop lot, a plant, a skin): its id
 * and whether it is still locked.
 */
public class BaseLockedObject
{
	public string Id { get; protected set; }

	public bool Locked { get; set; }
}
