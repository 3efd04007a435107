/*
 * The garden's main window's teams button: the teams controller sets it up and shows it as it starts.
 */
using UnityEngine;

public partial class UIGameWindow
{
	[SerializeField]
	private HUDTeamsButton _teamsButton;

	public void InitTeamsIcon()
	{
		_teamsButton.Init();
	}

	public void UpdateTeamsIcon()
	{
		_teamsButton.gameObject.SetActive(true);
	}
}
