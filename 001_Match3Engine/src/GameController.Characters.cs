/*
 * GameController's characters part: the garden's characters and pets (Characters), made at the start.
 */
public partial class GameController
{
	public CharactersController Characters { get; private set; }

	partial void CreateCharacters()
	{
		Characters = new CharactersController();
	}
}
