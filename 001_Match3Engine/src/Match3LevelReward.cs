/*
 * Shows a reward label and records whether its text has been set.
 */
using UnityEngine;
using TMPro;

public class Match3LevelReward : MonoBehaviour
{   
	[SerializeField]
	protected TMP_Text _rewardText;
	
	/// <summary>
	/// Stays false until Init writes the reward text.
	/// </summary>
	public bool IsEnable = false;

	public void Init(string text)
	{
		_rewardText.text = text;
		IsEnable = true;
	}
}
