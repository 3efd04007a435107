/*
 * An object of the garden's catalogues that the player unlocks (a shop lot, a plant, a skin): its id,
 * the name of the garden's object that it belongs to and whether it is still locked.
 */
public class BaseLockedObject
{
	public string Id { get; protected set; }

	public string ElementName { get; protected set; }

	public bool Locked { get; set; }
}
