/*
 * The teams controller, hosted by GameController.
 */
namespace GameManager
{
	public static partial class Managers
	{
		public static Teams.TeamsControllerExtended TeamsController
		{
			get { return MonoSingleton<GameController>.Instance.TeamsController; }
		}
	}
}
