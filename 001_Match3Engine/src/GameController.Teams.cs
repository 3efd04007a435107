/*
 * GameController's teams part: the teams controller (a settings asset), started once the garden
 * and its main window are there, as it sets up the main window's teams button.
 */
using UnityEngine;

public partial class GameController
{
	[SerializeField]
	private Teams.TeamsControllerExtended _teamsController;

	private bool _teamsStarted;

	public Teams.TeamsControllerExtended TeamsController
	{
		get { return _teamsController; }
	}

	partial void OnTeamsGardenLoaded()
	{
		if (!_teamsStarted)
		{
			_teamsStarted = true;
			_teamsController.Init();
		}
	}
}
