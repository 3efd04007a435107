/*
 * Shows a finished tournament's place, score and reward and claims the reward from the server.
 * SetData must be called before OpenWindow, which reads the stored tournament to fill texts, picks
 * the visual set for its type and plays a win jingle. GetReward sends the finish request and
 * starts a 5-second timeout, and the server callback then shows the reward or closes. CloseWindow
 * runs the reward list's post actions once and clears the tournament, so later callbacks and
 * closes stop early.
 */
using System;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UITournamentResultPopup : UIBaseWindow
{
	[SerializeField] private TMP_Text _overviewText;
	
	[SerializeField] private TMP_Text _scoreText;
	
	[SerializeField] private TMP_Text _titleText;

	[SerializeField] private GameObject[] sets;

	[SerializeField] private Image _rewardIcon;
	
	[SerializeField] private UITournamentReward _rewardElement;
	
	private M3Tournament _m3Tour;

	/// <summary>
	/// Blocks repeat GetReward requests until SetData resets it.
	/// </summary>
	private bool _isCheckRewards;

	/// <summary>
	/// Set once the server reply shows a reward, which cancels the close from the timeout.
	/// </summary>
	private bool _isRewardShown;
	
	public TMP_Text TitleText 
	{
		set { _titleText = value; }
	}
	
	public override void OpenWindow ()
	{
		base.OpenWindow ();

		UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").HideHUD(UIAnimationMode.Default);
		
		var place = "<color=#DF6204FF>" + _m3Tour.Position + "</color>";

		// For Arabic, the colored place string is passed through ReverseArabicString before
		// formatting.
		if (LocalizationUtils.IsCurrentLanguageArabic())
		{
			place = LocalizationUtils.ReverseArabicString(place);
		}
		
		_overviewText.text = string.Format(Language.Get("Tournament.GetRewardOverview", "Tournaments"), place);
		_titleText.text = Language.Get(GetTitleKey(), "Tournaments");
		
		// The enum's integer value indexes sets, so sets needs one entry per tournament type
		// value; only that set stays active.
		RefreshUI((int) _m3Tour.Type);

        AudioClip bundleAssetByName = AssetBundlesLoader.Instance.GetBundleAssetByName<AudioClip>("audioresources", "win_jingle_v3");
        if (bundleAssetByName)
        {
            // Game music pauses for the jingle and resumes after the clip's length in seconds.
            AudioManager.Instance.gameMusic.Pause();
            AudioManager.Instance.PlayUISound(bundleAssetByName, 1f, false);
            InvokeHelper.Invoke(delegate
            {
                AudioManager.Instance.gameMusic.Play();
            }, bundleAssetByName.length);
        }

        if (AnalyticsController.HasInstance)
		{
			AnalyticsController.Instance.TrackTournamentScreen("tour_fin");
		}
		
		_rewardElement.Idle ();
	}
	
	private string GetTitleKey ()
	{
		switch (_m3Tour.Type)
		{
			case M3Tournaments.M3TournamentType.Day :
				return "Tournament.ResultDay";
				
			case M3Tournaments.M3TournamentType.Week :
				return "Tournament.ResultWeek";

			case M3Tournaments.M3TournamentType.Month :
				return "Tournament.ResultMonth";
				
			default:
				return "Tournament.Over";
		}
	}
	
	public override void CloseWindow ()
	{
		base.CloseWindow ();

		UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").ShowHUD ();
		
		if (_m3Tour == null)
		{
			return;
		}

		var rl = _m3Tour.GetRewardList();
		// Cleared before the post actions run, so a second CloseWindow returns early and they run
		// only once.
		_m3Tour = null;

		if (rl != null)
		{
			rl.InvokeAllPostActions();
		}
	}
	
	public void SetData (M3Tournament m3Tour)
	{
		_m3Tour = m3Tour;
		_isCheckRewards = false;
		
		UpdateIcon ();
	}
	
	private void UpdateIcon ()
	{
		var reward = _m3Tour.GetM3Reward();
		
		if (reward != null)
		{
			_rewardIcon.sprite = reward.GetIcon ();
		}
	}

	private void RefreshUI (int type)
	{
		for (int i = 0; i < sets.Length; i++)
		{
			sets[i].SetActive(i == type);
		}
		
		sets[type].GetComponentInChildren<TMP_Text>().text = _m3Tour.Position.ToString();
		
		_scoreText.text = _m3Tour.Score.ToString();
	}
	
	public void GetReward ()
	{
		if (_isCheckRewards)
		{
			return;
		}
		
		_isCheckRewards = true;
		_isRewardShown = false;
		
		var service = GameController.Instance.M3Tournaments;

		service.FinishTournament(_m3Tour.Id, OnGetRewardCheckFinish);
		
		InvokeHelper.Invoke(OnRequestTimeOut, 5f);
	}
	
	public void OnGetRewardCheckFinish(GameServerResponseStatus status, M3Tournaments.M3TournamentDTO m3t)
	{
		// A null tournament means the timeout or a close has already happened, so the reply is
		// dropped.
		if (_m3Tour == null)
		{
			Debug.LogError("OnGetRewardCheckFinish error, because window was closed by timeout!");
			return;
		}

		Debug.Log("OnGetRewardCheckFinish " + status);

		if (status == GameServerResponseStatus.Ok)
		{
			// An Ok reply with no rewards leaves the window open. A reward list closes through the
			// reward element, and a null list closes at once.
			if (_m3Tour.rewards != null)
			{
				var rl = _m3Tour.GetRewardList();
				
				if (rl != null)
				{
					_isRewardShown = true;
					// The reward element gets CloseWindow, plus a follow-up that opens the
					// roulette when the list holds a roulette spin reward.
					_rewardElement.SetReward(rl, CloseWindow, () =>
					{
						var rouletteReward = rl.GetRewardByType<RouletteSpinReward>();
						
						if (rouletteReward != null)
						{
							GameController.Instance.Roulette.ShowRouletteWindow(rouletteReward.RouletteId);
						}
					});
				}
				else
				{
					CloseWindow();
				}
			}
		}
		else if (status == GameServerResponseStatus.NetworkError)
		{
			// On a network error a lost-connection dialog opens and this window closes; other
			// statuses do nothing.
			ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("LostConnectionDialog", x => {}, TypeMessage.ActionRequireNetwork);
			
			CloseWindow();
		}
	}
	
	public void OnInfoButtonClick ()
	{
		
	}
	
	public void OnRewardIconClick (RectTransform butRect)
	{
		if (_m3Tour != null)
		{
			var popup = UIMainController.Instance.GetWindow<DetailRewardPopUp>("DetailRewardPopUp");
			popup.SetData(_m3Tour.GetM3Reward(), butRect);
			popup.OpenWindow();
		}
	}
	
	private void OnRequestTimeOut ()
	{
		if (_isRewardShown)
		{
			return;
		}
		// Clearing the tournament before closing makes CloseWindow skip the post actions and makes
		// a late server reply return early.
		_m3Tour = null;
		
		CloseWindow();
	}
}
