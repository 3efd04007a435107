/*
 * Shows a finished tournament's result, with position, score and reward icon, and claims its
 * reward from the server. OnOpen takes the M3Tournament as its first parameter and hides the HUD.
 * GetReward, which the Escape button also runs, calls FinishTournament and starts a 5-second
 * timeout. Close restores the HUD, clears _m3Tour and runs the reward list's post actions. Late
 * server replies and the timeout check _m3Tour for null to tell whether the dialog was already
 * closed.
 */
using System;
using Assets.Scripts.Core;
using Match3Engine;
using TMPro;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

public class TournamentResultDialog : BaseDialog
{
	[SerializeField]
	private TMP_Text _overviewText;
	[SerializeField]
	private TMP_Text _scoreText;
	[SerializeField]
	private TMP_Text _titleText;
	[SerializeField]
	private GameObject[] sets;
	[SerializeField]
	private Image _rewardIcon;
	[SerializeField]
	private UITournamentReward _rewardElement;

	private M3Tournament _m3Tour;
	/// <summary>
	/// Ensures the finish request is sent once per opening; OnOpen resets it when a tournament is
	/// passed.
	/// </summary>
	private bool _isCheckRewards;
	/// <summary>
	/// Set once rewards are displayed, so the timeout leaves the dialog open.
	/// </summary>
	private bool _isRewardShown;

	public TMP_Text TitleText { set => _titleText = value; }

	protected override void OnOpen(params object[] param)
	{
		if (param.Length > 0 && param[0] != null)
		{
			var  m3T = (M3Tournament)param[0];
			_m3Tour = m3T;
			_isCheckRewards = false;
			UpdateIcon();
		}
		
		UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").HideHUD(UIAnimationMode.Default);

		// Wraps the position in an orange rich-text tag; for Arabic the tagged string is reversed
		// before it is inserted.
		var s = string.Format("<color=#DF6204FF>{0}</color>", _m3Tour.Position);
		if (LocalizationUtils.IsCurrentLanguageArabic())
		{
			s = LocalizationUtils.ReverseArabicString(s);
		}

		_overviewText.text = string.Format(Language.Get("Tournament.GetRewardOverview", "Tournaments"), s);
		_titleText.text = Language.Get(GetTitleKey(), "Tournaments");
		// The type's integer value picks which element of sets is shown, so sets must be ordered
		// by type value.
		RefreshUI((int) _m3Tour.Type);

		// Game music pauses while the jingle plays and resumes after the clip's length.
		var clip = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<AudioClip>("audioresources", "win_jingle_v3");
		if (clip)
		{
			MonoSingleton<AudioManager>.Instance.gameMusic.Pause();
			MonoSingleton<AudioManager>.Instance.PlayUISound(clip);
			InvokeHelper.Invoke(() => MonoSingleton<AudioManager>.Instance.gameMusic.Play(), clip.length);
		}

		if (MonoSingleton<AnalyticsController>.HasInstance)
			MonoSingleton<AnalyticsController>.Instance.TrackTournamentScreen("tour_fin");

		_rewardElement.Idle();
	}

	private string GetTitleKey()
	{
		switch (_m3Tour.Type)
		{
			case M3Tournaments.M3TournamentType.Day:
				return "Tournament.ResultDay";

			case M3Tournaments.M3TournamentType.Week:
				return "Tournament.ResultWeek";
			
			case M3Tournaments.M3TournamentType.Month:
				return "Tournament.ResultMonth";
			
		}

		// Types other than Day, Week and Month fall back to a generic title.
		return "Tournament.Over";
	}

	public override void TryCloseWindowByEscapeButton()
	{
		GetReward();
	}

	public override void Close()
	{
		base.Close();
		UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").ShowHUD();
		// _m3Tour is cleared before the post actions run, so a second Close skips them.
		if(_m3Tour == null)  return;
		RewardsList rewardsList = _m3Tour.GetRewardList();
		_m3Tour = null;
		if (rewardsList!=null)
		{
			rewardsList.InvokeAllPostActions();
		}
	}

	private void UpdateIcon()
	{
		M3TournamentReward reward = _m3Tour.GetM3Reward();
		if (reward != null)
			_rewardIcon.sprite = reward.GetIcon();
	}

	private void RefreshUI(int type)
	{
		for (var i = 0; i < sets.Length; i++)
		{
			sets[i].SetActive(i == type);
		}

		sets[type].GetComponentInChildren<TMP_Text>().text = _m3Tour.Position.ToString();
		_scoreText.text = _m3Tour.Score.ToString();
	}

	public void GetReward()
	{
		if(_isCheckRewards)
			return;

		_isCheckRewards = true;
		_isRewardShown = false;
		MonoSingleton<GameController>.Instance.M3Tournaments.FinishTournament(_m3Tour.Id, OnGetRewardCheckFinish);
		InvokeHelper.Invoke(OnRequestTimeOut, 5);
	}

	public void OnGetRewardCheckFinish(GameServerResponseStatus status, M3Tournaments.M3TournamentDTO m3t)
	{
		// A reply that arrives after the timeout or a close finds _m3Tour null and is dropped.
		if (_m3Tour == null)
		{
			Debug.LogError("OnGetRewardCheckFinish error, because window was closed by timeout!");
			return;
		}

		Debug.Log("OnGetRewardCheckFinish " + status);
		if (status == GameServerResponseStatus.Ok)
		{
			// When the status is Ok but the tournament has no rewards, nothing happens here and
			// the timeout closes the dialog after 5 s.
			if (_m3Tour.rewards != null)
			{
				RewardsList rl = _m3Tour.GetRewardList();
				if (rl!=null)
				{
					_isRewardShown = true;
					// Close is the completion callback, and the extra action opens the roulette
					// when the rewards include a spin.
					_rewardElement.SetReward(rl, Close,() =>
					{
						RouletteSpinReward rs = rl.GetRewardByType<RouletteSpinReward>();
						if (rs != null)
						{
							MonoSingleton<GameController>.Instance.Roulette.ShowRouletteWindow(rs.RouletteId);
						}
					});
				}
				else
				{
					Close();
				}
				
			}	
		}
		else if (status == GameServerResponseStatus.NetworkError)
		{
			// A network error opens the lost-connection dialog and closes this one; any other
			// status is left to the timeout.
			ManagerLocator.Get<IDialogManager>().OpenFromRes<BaseDialog>("LostConnectionDialog", null,
				TypeMessage.ActionRequireNetwork);
			Close();
		}
	}

	public void OnInfoButtonClick()
	{

	}
	
	public void OnRewardIconClick(RectTransform butRect)
	{
		if (_m3Tour != null)
			ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("DetailRewardDialog", null, _m3Tour.GetM3Reward(), butRect);
	}

	private void OnRequestTimeOut()
	{
		if (_isRewardShown)
			return;
		// Clearing _m3Tour before Close skips the post actions, so a late server reply is logged
		// as an error and ignored.
		_m3Tour = null;
		print("TournamentResultDialog");
		if (ManagerLocator.Get<IDialogManager>().GetDialogByName<BaseDialog>("TournamentResultDialog") != null)
		{
			Close();
		}
	}
}
