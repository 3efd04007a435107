/*
 * The one reel show's slot machine (the dialog "OneReelCompletePart", opened with its event): it shows
 * the chest keys gathered toward the next chest and the jackpot's coins, and a spin of its reel draws
 * one of the event's reward packs (the event's percentage pack: coins, boosters, lives, a chest key or
 * the jackpot), gives it and tells the event of it. The event's third key wins the next chest's reward.
 * Its close lets the level's end, which waits on the machine (OneReelShowTaskLogic), go on.
 */
using System.Linq;
using TMPro;
using UnityEngine;

public class OneReelShowDialog : BaseDialogEventDialog<OneReelShowEventItem>
{
	[SerializeField]
	private TMP_Text _rewardText;

	[SerializeField]
	private TMP_Text _keysText;

	[SerializeField]
	private TMP_Text _jackpotText;

	protected override void OnOpen(params object[] param)
	{
		base.OnOpen(param);
		ReInit();
	}

	public void ShowReelMachine()
	{
		ReInit();
		SpinReelMachine();
	}

	public void ReInit()
	{
		_rewardText.text = string.Empty;
		UpdateCounters();
	}

	public void SpinReelMachine()
	{
		BaseReward reward = _specialEvent.GetRewardPart<PercentageRewardPack>().GetPack<PercentageRewardPack>().GetRewards().First();
		reward.ReceiveReward(new RecieveRewardData());
		_rewardText.text = reward.GetRewardType() + " " + reward.GetAmount();
		_specialEvent.OnRewardRecieved(reward);
		if (_specialEvent.GetSaveItem().chestKeyCount >= OneReelShowEventItem.CHEST_NEED_KEYS)
		{
			_specialEvent.GetChestRewards()[_specialEvent.GetSaveItem().chestWinCount].ReceiveReward(new RecieveRewardData());
			_specialEvent.OnChestWin();
		}
		UpdateCounters();
	}

	private void UpdateCounters()
	{
		OneReelShowSaveItem save = _specialEvent.GetSaveItem();
		_keysText.text = save.chestKeyCount + "/" + OneReelShowEventItem.CHEST_NEED_KEYS;
		_jackpotText.text = save.jackpotCoinsCount.ToString();
	}

	public void OnJackpotWin(CoinsReward coinsReward)
	{
		_rewardText.text = RewardType.Jackpot + " " + coinsReward.GetAmount();
	}

	public override void Close()
	{
		OneReelShowTaskLogic taskLogic = _specialEvent.GetPart<OneReelShowTaskLogic>();
		if (taskLogic != null)
		{
			taskLogic.isFinished = true;
		}
		base.Close();
	}
}
