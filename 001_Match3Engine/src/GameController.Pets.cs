/*
 * GameController's pets part: the player's pets (MyPets), made at the start.
 */
public partial class GameController
{
	public PetsController MyPets { get; private set; }

	partial void CreatePetsParts()
	{
		MyPets = new PetsController();
	}
}
