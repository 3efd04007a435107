/*
 * A reward's view in an offer pack or a subscription: the count it shows.
 */
using TMPro;
using UnityEngine;

public class UiReward : MonoBehaviour
{
	[SerializeField]
	private TMP_Text _countText;

	private int _count;

	public int GetCount()
	{
		return _count;
	}

	public void SetReward(int count)
	{
		_count = count;
		_countText.text = count.ToString();
	}

	public void SetReward(BaseReward reward)
	{
		_count = reward.GetAmount();
		_countText.text = reward.GetUIText();
	}
}
