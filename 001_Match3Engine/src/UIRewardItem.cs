/*
 * A reward's view in a popup: its icon and its amount's text. It keeps the reward it shows (for the
 * fly animation and the reward's post action), places its text on a side of the icon and sizes it.
 */
using TMPro;
using UnityEngine;

public class UIRewardItem : MonoBehaviour
{
	public TextMeshProUGUI textElement;

	public RectTransform iconRect;

	public BaseReward rewardReference;

	/// <summary>
	/// The text of an amount of a reward type: unlimited hearts in minutes, or hours when whole.
	/// </summary>
	public static string GetUIText(RewardType rewardType, int amount)
	{
		if (rewardType == RewardType.InfiniteLives)
		{
			int minutes = amount / 60;
			return minutes % 60 == 0 ? string.Format("{0}h", minutes / 60) : string.Format("{0}m", minutes);
		}
		return amount.ToString();
	}

	public void SetReward(BaseReward reward, bool showText = true)
	{
		rewardReference = reward;
		SetText();
		if (textElement != null)
		{
			textElement.gameObject.SetActive(showText);
		}
	}

	public void SetRewardByData(BaseReward reward)
	{
		SetReward(reward, true);
	}

	public void SetText()
	{
		if (textElement != null)
		{
			textElement.text = rewardReference == null ? string.Empty : GetUIText(rewardReference.GetRewardType(), rewardReference.GetAmount());
		}
	}

	public void SetImageSize(Vector2 size)
	{
		iconRect.sizeDelta = size;
	}

	public void SetTextSize(float min, float max)
	{
		textElement.enableAutoSizing = true;
		textElement.fontSizeMin = min;
		textElement.fontSizeMax = max;
	}

	/// <summary>
	/// Puts the text beside the icon, on that side of it.
	/// </summary>
	public void SetTextSide(TextSide side)
	{
		RectTransform text = textElement.rectTransform;
		Vector2 half = iconRect.sizeDelta * 0.5f + text.sizeDelta * 0.5f;
		Vector2 offset;
		switch (side)
		{
			case TextSide.Right:
				offset = new Vector2(half.x, 0f);
				break;
			case TextSide.Top:
				offset = new Vector2(0f, half.y);
				break;
			case TextSide.Bottom:
				offset = new Vector2(0f, -half.y);
				break;
			default:
				offset = new Vector2(-half.x, 0f);
				break;
		}
		text.anchoredPosition = iconRect.anchoredPosition + offset;
	}
}
