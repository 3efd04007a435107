/*
 * Drives a seasonal event's progress view: a slider and text showing levels passed against the
 * last reward level, plus one prize widget per reward. InitView needs Item set first, either
 * directly or through the overload. It then reads the reward part, hides the game HUD, styles each
 * prize and fires OnUpdateSlider. A prize whose level equals the current level raises OnShineGift
 * two seconds later, and ShineGift lights that prize. OnEnable turns every shine and gift
 * animation off, so each showing starts from a clean state.
 */
using Assets.Scripts.Core;
using Match3Engine;
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TMPro;
using TypedUnityEvents;
using UnityEngine;
using UnityEngine.UI;

public class ChristmasUIController : MonoBehaviour
{
	[SerializeField]
	private TMP_Text _progressText;
	[SerializeField]
	private List<Prize> _prizeComponents;
	[SerializeField]
	private Slider _progressBar;
	[SerializeField]
	private int _currentLevel;
	[SerializeField]
	private int _oldProgressValue;
	[SerializeField]
	private SpecialEventItem Item;
	[SerializeField]
	private Animator GiftAnimations;
	[SerializeField]
	private GameObject ShineSlider;
	[SerializeField]
	private GameObject ButtonPlay;

	private RewardPart _reward;

	[SerializeField]
	public UnityEngine.Events.UnityEvent OnUpdateSlider;
	[SerializeField]
	public IntUnityEvent OnShineGift;

	private void OnEnable()
	{
		DisableUI();
	}

	public void InitView()
	{
		_reward = Item.GetPart<RewardPart>();
		_oldProgressValue = _reward.LastLevelGift;

		UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").HideHUD();

		if (_prizeComponents.Count < 0)
		{
			return;
		}

		for (int i = 0; i < _prizeComponents.Count; i++)
		{
			UpdatePrizeView(i);
		}
		_currentLevel = LevelLoadController.CurrentLevel;

		OnUpdateSlider.Invoke();		
		// The text counts completed levels, so CurrentLevel 12 shows 11 against the level of the
		// last reward in the list, e.g. 11/30.
		_progressText.text = $"{Language.Get("ChristmasChallengePopup.ProgressText", "Common")} {_currentLevel-1}/{_reward.rewards[_reward.rewards.Count - 1].level}";
		
		if (_reward.IsCompleted())
		{
			ButtonPlay.GetComponent<Button>().interactable = false;
		}
	}

	public void InitView(SpecialEventItem item)
	{
		Item = item;
		InitView();
	}

	public void SetShine(bool active)
	{
		ShineSlider.SetActive(active);
	}

	public void UpdateSlider()
	{
		// Tweens over 0.5 s to the same completed-level count that the text shows, then starts the
		// shine and the text-scale animation.
		DOTween.To(
			() => _progressBar.value,
			x => _progressBar.value = x,
			_currentLevel - 1,
			0.5f
		);
		ShineSlider.SetActive(true);
		_progressText.GetComponent<Animator>().enabled = true;
		_progressText.GetComponent<Animator>().Play("TextScale");
	}

	private void UpdatePrizeView(int counter)
	{
		var prize = _reward.rewards[counter].level;
		// Prizes at or below the last completed level are already earned, so they are dimmed to
		// half alpha, made unclickable and unshined.
		if (prize <= LevelLoadController.CurrentLevel - 1)
		{
			_prizeComponents[counter].Current.GetComponent<CanvasGroup>().alpha = 0.5f;
			_prizeComponents[counter].Current.GetComponent<Button>().interactable = false;
			_prizeComponents[counter].Shine.SetActive(false);
		}

		_prizeComponents[counter].level.text = prize.ToString();

		// The prize for the level being played now is highlighted after the coroutine's delay.
		if (prize == LevelLoadController.CurrentLevel)
		{
			StartCoroutine(AnimateGift(counter));
		}
	}
	
	private IEnumerator<WaitForSeconds> AnimateGift(int counter)
	{
		yield return new WaitForSeconds(2f);
		OnShineGift.Invoke(counter);
	}

	public void ShineGift(int counter)
	{
		_prizeComponents[counter].Shine.SetActive(true);
		GiftAnimations.SetBool(_prizeComponents[counter].AnimationGift, true);
	}

	public void ShowRewardTooltip(int index)
	{
		// The index selects rewards through GetRewardListByLevel, and the dialog is anchored to
		// the progress bar's rect.
		ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(
				"DetailRewardDialogForEvent",
				null, 
				_reward.GetRewardListByLevel(index),
				_progressBar.gameObject.transform as RectTransform
			);
	}

	private void DisableUI()
	{
		foreach (var prize in _prizeComponents)
		{
			prize.Shine.SetActive(false);
			GiftAnimations.SetBool(prize.AnimationGift, false);
		}
		ShineSlider.SetActive(false);
		_progressText.GetComponent<Animator>().enabled = false;
	}
}
