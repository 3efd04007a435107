/*
 * Shows one daily-challenge reward, either as a claim popup or, with infoMode set, as a read-only
 * preview opened from the challenge progress map. SetData must run before OpenWindow. OpenWindow
 * then shows either a sprite or an instantiated reward prefab, depending on the reward type, and
 * toggles the objects that belong to each mode. In claim mode CloseWindow restores the game
 * window's bottom elements and acts on the reward: it starts a challenge quest action, runs the
 * reward's post action or plays a reward animation from the shown item. In info mode it instead
 * re-enables the progress popup's shtick, and the instantiated item is destroyed once the window
 * reaches Closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChallengeRewardPopUp : UIBaseWindow
{
	/// <summary>
	/// Info mode enlarges the prefab icon in both dimensions but the text only in height, e.g. a
	/// 100x40 text box becomes 100x60.
	/// </summary>
	private const float REWARD_INFO_SCALE_FACTOR = 1.5f;

	public RectTransform rewardsRoot;
	public RectTransform rewardsInfoRoot;

	public GameObject rewardMode;
	public GameObject infoMode;

	public GameObject _simpleRewards;
	public Image _imageReward;

	public GameObject aliceObj;
	public GameObject boxObj;
	public GameObject butPlay;

	private ChallengeRewardData _reward;
	private BaseReward _bReward;

	private RectTransform _rewardItem;
	private DailyChallenge _dc;
	private bool _infoMode;

	/// <summary>
	/// Only stores the inputs; OpenWindow and CloseWindow read them later, so this must run before
	/// opening.
	/// </summary>
	public void SetData(DailyChallenge dc, ChallengeRewardData reward, BaseReward bReward, bool infoMode = false)
	{
		_reward = reward;
		_dc = dc;
		_bReward = bReward;
		_infoMode = infoMode;
	}

	public override void OpenWindow()
	{
		base.OpenWindow();

		// In info mode the game window's bottom elements are left untouched, and CloseWindow
		// likewise skips restoring them.
		if (!_infoMode)
		{
			UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").HideBottomElements(UIAnimationMode.Default);
		}

		if (_dc != null && _bReward != null)
		{
			var type = _bReward.GetRewardType();
			switch (type)
			{
				// These types are shown as a single sprite named by the reward data's iconName,
				// loaded from the challenge's own bundle.
				case RewardType.Dress:
				case RewardType.Animal:
				case RewardType.PetSkin:
				case RewardType.BuildingProgress:
				case RewardType.BuildingCustomization:
				{
					_simpleRewards.SetActive(false);
					_imageReward.gameObject.SetActive(true);

					Sprite sprite = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<Sprite>(_dc.DCSO.bundlesName, _reward.iconName, true);
					_imageReward.sprite = sprite;
					break;
				}
				default:
				{
					_imageReward.gameObject.SetActive(false);
					_simpleRewards.SetActive(true);

					string prefabName = _bReward.GetUIPrefabName();
					GameObject prefab = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAsset<GameObject>("base_ui", string.Format("Assets/Prefabs/Dialogs/RewardPrefabs/{0}.prefab", prefabName), true);
					// With no prefab found nothing is displayed and _rewardItem stays null, which
					// is then what CloseWindow passes to the reward animation.
					if (prefab != null)
					{
						UIRewardItem rewardItem = Instantiate(prefab).GetComponent<UIRewardItem>();
						rewardItem.SetReward(_bReward, false);

						_rewardItem = rewardItem.GetComponent<RectTransform>();
						_rewardItem.SetParent(!_infoMode ? rewardsRoot : rewardsInfoRoot, false);

						if (_infoMode)
						{
							rewardItem.iconRect.sizeDelta *= REWARD_INFO_SCALE_FACTOR;

							var textRect = rewardItem.textElement.rectTransform;
							textRect.sizeDelta = new Vector2(textRect.sizeDelta.x, textRect.sizeDelta.y * REWARD_INFO_SCALE_FACTOR);
						}
					}

					break;
				}
			}
		}

		rewardMode.SetActive(!_infoMode);
		infoMode.SetActive(_infoMode);
		aliceObj.SetActive(!_infoMode);
		boxObj.SetActive(!_infoMode);
		butPlay.SetActive(!_infoMode);
	}

	public override void OnWindowStateChanged()
	{
		base.OnWindowStateChanged();
		if (CurrentState == WindowState.Closed)
		{
			foreach (RectTransform obj in rewardsRoot)
			{
				Destroy(obj.gameObject);
			}

			foreach (RectTransform obj in rewardsInfoRoot)
			{
				Destroy(obj.gameObject);
			}
		}
	}

	public override void CloseWindow()
	{
		base.CloseWindow();

		if (!_infoMode)
		{
			UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").ShowBottomElements();
		}

		if (_bReward != null && !_infoMode)
		{
			// Branches on the stored reward data's type, not on _bReward's: Dress runs the
			// reward's post action, the listed types start the quest action, and other types
			// animate from the shown item unless a quest is named.
			switch (_reward.type)
			{
				case RewardType.Animal:
				case RewardType.PetSkin:
				case RewardType.BuildingProgress:
				case RewardType.BuildingCustomization:
				{
					MonoSingleton<GameController>.Instance.DailyChallenges.TryPlayChallengeAction(_reward.questToPlay);
					break;
				}
				case RewardType.Dress:
				{
					_bReward.DoPostAction();
					break;
				}
				default:
				{
					if (string.IsNullOrEmpty(_reward.questToPlay))
					{
						MonoSingleton<RewardAnimController>.Instance.PlayRewardAnimation(_bReward, _rewardItem, null, null);
					}
					else
					{
						MonoSingleton<GameController>.Instance.DailyChallenges.TryPlayChallengeAction(_reward.questToPlay);
					}

					break;
				}
			}
		}

		if (_infoMode)
		{
			UIChallengesProgressPopup uiProgress = UIMainController.Instance.GetWindow<UIChallengesProgressPopup>("ChallengeProgressPopup");
			uiProgress.EnableShtick(true);
		}

		// _reward is not cleared here; SetData overwrites it on the next use.
		_bReward = null;
		_rewardItem = null;
		_dc = null;
		_infoMode = false;
	}
}
