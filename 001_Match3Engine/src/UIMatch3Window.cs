/*
 * Handles the match-3 screen's HUD-side effects. It forwards coin, heart, star and booster events
 * to the HUD controller, fades the win banner and flies tournament-point rewards to a counter that
 * counts up. A looping Spine cat animation is shown only when the user is ready for tournaments.
 * Points from each finished fly are added to a shared pending total, counted up by a single
 * coroutine that ends by setting the HUD to the logic's total. A speed slider drives
 * Time.timeScale only in debug, non-production builds.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Match3Engine;
using Spine;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Animation = Spine.Animation;

public class UIMatch3Window : UIBaseWindow
{
	public RewardAnimController AnimController;

	[SerializeField]
	private UIMatch3SettingsPanel _settingsPanel;

	[SerializeField]
	private CanvasGroup _winText;

	[SerializeField]
	private ParticleSystem _winTextParticle;

	[SerializeField]
	private GameObject _flyPointsPrefab;

	[SerializeField]
	private RectTransform _flyPointsEndRect;

	[SerializeField]
	private SkeletonGraphic catAnimController;

	[SerializeField]
	private GameObject catObj;

	[SerializeField]
	[SpineAnimation("", "", true, false)]
	private string[] catAnims;

	[SerializeField]
	private Slider speedSlider;

	[SerializeField]
	private Toggle settingsBut;

	private Coroutine _cor;

	private Coroutine _corCat;

	[SerializeField]
	private float _animDuration = 1.5f;

	private int addTPointsValue;

	protected override void CreateWindow()
	{
		base.CreateWindow();
		// The settings toggle shows and hides the slider only in debug, non-production builds;
		// otherwise the slider is hidden.
		bool flag = ResourceManager.GetGeneralSettings().DebugMode && ResourceManager.GetGeneralSettings().environment != GeneralSettings.Environment.Production;
		if (flag)
		{
			settingsBut.onValueChanged.AddListener(speedSlider.gameObject.SetActive);
			speedSlider.value = Time.timeScale;
		}
		else
		{
			speedSlider.gameObject.SetActive(flag);
		}
	}

	public override void OpenWindow()
	{
		base.OpenWindow();
		// Clearing the handle lets UpdateTournamentPointsCount start a fresh counting coroutine.
		_cor = null;
		bool flag = MonoSingleton<GameController>.Instance.IsUserReadyForTournaments();
		catObj.SetActive(flag);
		if (flag)
		{
			_corCat = StartCoroutine(CatControl());
		}
		if (MonoSingleton<HUDController>.HasInstance)
		{
			MonoSingleton<HUDController>.Instance.RefreshBoosterButtons();
		}
	}

	public override void ReceiveUIEvents(UIEventsArgs args)
	{
		base.ReceiveUIEvents(args);
		switch (args.eventType)
		{
		case UIEventType.CoinsUpdated:
			MonoSingleton<HUDController>.Instance.UpdateCoinsCount();
			break;
		case UIEventType.HeartsUpdated:
			MonoSingleton<HUDController>.Instance.UpdateHeartsCount();
			break;
		case UIEventType.StarsUpdated:
			MonoSingleton<HUDController>.Instance.UpdateStarsCount();
			break;
		case UIEventType.BoostersUpdated:
			MonoSingleton<HUDController>.Instance.RefreshBoosterButtons();
			break;
		}
	}

	public override void TryCloseWindowByEscapeButton()
	{
		// Escape acts only while the progress panel is shown and pause is interactable, and then
		// behaves like the settings panel's close-match3 button.
		if (MonoSingleton<HUDController>.HasInstance && MonoSingleton<HUDController>.Instance.ProgressPanelTrans.isElementShown && MonoSingleton<HUDController>.Instance.PauseButton.interactable)
		{
			_settingsPanel.OnButtonCloseMatch3Click();
		}
	}

	public void ButInfoPress()
	{
		UIMainController.Instance.GetWindow<UIMatch3FUEAnimationWindow>("Match3FUEAnimationPopUp").OpenWindow();
	}

	/// <summary>
	/// Fades the banner in over _animDuration, holds it for showTime, fades it out, then calls
	/// isAnimRunning(false); with the default 1.5 and a showTime of 2 that takes about 5 seconds.
	/// </summary>
	public void ShowWinText(float showTime, System.Action<bool> isAnimRunning)
	{
		_winTextParticle.Play();
		MonoSingleton<AudioAssistant>.Instance.Shot("LevelComplete", 0.2f);
		_winText.DOFade(1f, _animDuration).OnComplete(delegate
		{
			_winText.DOFade(0f, _animDuration).SetDelay(showTime).OnComplete(delegate
			{
				isAnimRunning(false);
			});
		});
	}

	/// <summary>
	/// Labels the points prefab with addCount and hands it to the reward animator to fly from
	/// startPos to _flyPointsEndRect, with rects scaled by the canvas. On arrival the callback adds
	/// addCount to the counter, and the cat loop restarts from its intro.
	/// </summary>
	public void PlayTournamentPointsAnim(int addCount, Vector3 startPos, FlyingElementAnimType flyingElementAnimType)
	{
		Vector3 localScale = UIMainController.Instance.GetUICanvas().GetComponent<RectTransform>().localScale;
		UIFlyingAnimParams flyingAnimParams = new UIFlyingAnimParams
		{
			startPoint = startPos,
			startWorldRect = _flyPointsPrefab.GetComponent<RectTransform>().GetWorldRect(localScale),
			endPoint = _flyPointsEndRect.position,
			endWorldRect = _flyPointsEndRect.GetWorldRect(localScale),
			callback = delegate
			{
				UpdateTournamentPointsCount(addCount);
			},
			totalRewardCount = addCount,
			flyingAnimType = flyingElementAnimType,
			maxMoveDuration = 1.5f,
			ignoreBlocker = true
		};
		_flyPointsPrefab.GetComponentInChildren<TextMeshProUGUI>().text = addCount.ToString();
		AnimController.PlayAnimation(flyingAnimParams, _flyPointsPrefab);
		if (_corCat != null)
		{
			StopCoroutine(_corCat);
		}
		_corCat = StartCoroutine(CatControl());
	}

	/// <summary>
	/// A count that is already running picks up the larger pending total, because its loop rereads
	/// addTPointsValue.
	/// </summary>
	public void UpdateTournamentPointsCount(int count)
	{
		addTPointsValue += count;
		if (_cor == null)
		{
			_cor = StartCoroutine(CountTPoints());
		}
	}

	/// <summary>
	/// Starts from the integer in the HUD text, which int.Parse must be able to read. Each 0.05 s
	/// tick adds 5 * ((100 + remaining) / 100) using integer division: 15 while at least 200
	/// remain, 10 while 100 to 199 remain, and 5 below that.
	/// </summary>
	private IEnumerator CountTPoints()
	{
		int added = 0;
		int addedStep = 5;
		int curCount = int.Parse(MonoSingleton<HUDController>.Instance.ProgressPanel.TournamentPoints.text);
		int coef = 100;
		while (added < addTPointsValue)
		{
			added += addedStep * ((coef + addTPointsValue - added) / coef);
			MonoSingleton<HUDController>.Instance.ProgressPanel.SetTPointsCount(curCount + added);
			yield return new WaitForSeconds(0.05f);
		}
		// Any overshoot from the last step is replaced by the logic's total, then the pending
		// total and the handle are reset.
		MonoSingleton<HUDController>.Instance.ProgressPanel.SetTPointsCount(SessionAssistant.logic.TournamentPoints);
		addTPointsValue = 0;
		_cor = null;
	}

	/// <summary>
	/// After 1 second, plays catAnims[0] once, then loops the last entry as base idle. From the
	/// second idle pass on, each pass is followed by a random entry from index 2 up to Length - 2,
	/// since the integer upper bound is exclusive. Picking 6 or 7 plays 6 and then 7. After a
	/// single special, specActivate resets once it exceeds 5, so the next pass has no special.
	/// </summary>
	private IEnumerator CatControl()
	{
		yield return new WaitForSeconds(1f);
		float animDuration = PlayCatAnim(catAnims[0]);
		yield return new WaitForSeconds(animDuration);
		int specActivate = 0;
		while (true)
		{
			int baseIdle = catAnims.Length - 1;
			float animDuration2 = PlayCatAnim(catAnims[baseIdle]);
			yield return new WaitForSeconds(animDuration2);
			specActivate++;
			if (specActivate <= 1)
			{
				continue;
			}
			int randIdle = Random.Range(2, catAnims.Length - 1);
			if (randIdle == 6 || randIdle == 7)
			{
				float dur = PlayCatAnim(catAnims[6]);
				yield return new WaitForSeconds(dur);
				float dur2 = PlayCatAnim(catAnims[7]);
				yield return new WaitForSeconds(dur2);
				continue;
			}
			float animDuration3 = PlayCatAnim(catAnims[randIdle]);
			yield return new WaitForSeconds(animDuration3);
			if (specActivate > 5)
			{
				specActivate = 0;
			}
		}
	}

	/// <summary>
	/// Returns the animation's duration so callers can wait it out; an unknown name plays nothing
	/// and returns a 1 second wait.
	/// </summary>
	private float PlayCatAnim(string animName, bool loop = false)
	{
		Animation animation = catAnimController.SkeletonData.FindAnimation(animName);
		if (animation != null)
		{
			catAnimController.AnimationState.SetAnimation(0, animName, loop);
			return animation.duration;
		}
		return 1f;
	}

	/// <summary>
	/// After delay, relabels the target of the first sequence in the first enumerated set entry
	/// with tPoints and turns off the energy bar's x3 score; returns at once when no sequences
	/// exist.
	/// </summary>
	public void ProcessX3TPoints(int tPoints, float delay)
	{
		HashSet<List<Sequence>> allAnimSequencesSet = AnimController.GetDefaultFlyAnim().AllAnimSequencesSet;
		if (allAnimSequencesSet.Count <= 0)
		{
			return;
		}
		RectTransform rectTransform = (RectTransform)allAnimSequencesSet.First()[0].target;
		if ((bool)rectTransform)
		{
			InvokeHelper.Invoke(delegate
			{
				rectTransform.GetComponentInChildren<TextMeshProUGUI>().text = tPoints.ToString();
				MonoSingleton<HUDController>.Instance.GetEnergyBar().SetX3Score(false);
			}, delay);
		}
	}

	/// <summary>
	/// Time scale also stretches the scaled WaitForSeconds delays used in this window's coroutines.
	/// </summary>
	public void OnGameSpeedChanged(float value)
	{
		Time.timeScale = value;
		speedSlider.handleRect.GetComponentInChildren<Text>().text = speedSlider.value.ToString();
	}
}
