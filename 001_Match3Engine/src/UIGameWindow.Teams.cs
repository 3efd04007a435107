/*
 * The garden's main window's teams button: the teams controller sets it up and shows it as it starts;
 * its click opens the teams' window that the button picks (HUDTeamsButton.OpenTeamsWindow).
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UIGameWindow
{
	[SerializeField]
	private HUDTeamsButton _teamsButton;

	public void InitTeamsIcon()
	{
		_teamsButton.Init();
		Button button = _teamsButton.GetComponent<Button>() ?? _teamsButton.gameObject.AddComponent<Button>();
		button.onClick.RemoveListener(_teamsButton.OpenTeamsWindow);
		button.onClick.AddListener(_teamsButton.OpenTeamsWindow);
	}

	public void UpdateTeamsIcon()
	{
		_teamsButton.gameObject.SetActive(true);
	}
}
