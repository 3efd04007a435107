/*
 * Dialog exposing a join-button click handler with an empty body.
 */
using UnityEngine;

public class TeamDetailDialog : BaseDialog
{
	public void OnJoinButtonClick()
	{
	}
}
