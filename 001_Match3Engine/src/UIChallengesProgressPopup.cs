/*
 * Draws a daily challenge's progress map: one numbered circle per Match-3 level, track pieces
 * between them, reward markers on reward levels, a countdown, and the shtick placed at the
 * player's position. OpenWindow loads prefabs named by the challenge settings and closes itself if
 * there is no challenge or no track or reward prefab. Otherwise it builds the map in GenerateMap.
 * When the popup is opened after a Match-3 game (SetData with fromM3), the map first centres on
 * the previous level; once the window reaches Opened, MoveAnim scrolls to the next level and moves
 * the shtick there. Otherwise the shtick is placed directly. Scrolling is clamped to a random band
 * of the background chosen per build, and everything instantiated is destroyed on close along with
 * the challenge reference.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIChallengesProgressPopup : UIPopupWindow
{
	private const string PATH_TO_CHALLENGES_PREFABS = "ChallengePrefabs";
	/// <summary>
	/// Each comma-separated entry describes the track leaving the circle at the same index: its
	/// first character is a single digit selecting sprite "track_&lt;digit&gt;", an "l" flips it
	/// horizontally and a "u" vertically.
	/// </summary>
	private const string TRACK_MAP = "1,2,3,1l,4,5,6,7,5,7lu,8,9,9u,5u,7lu,8,8lu,7,5l,9l,9lu,8lu,7,5lu,7lu,6lu,5lu,4lu,1u,3lu,2lu";

	/// <summary>
	/// Range of content y plus shtick y outside which LimitScroll hides the shtick.
	/// </summary>
	private const int TOP_LIMIT_Y = 700;
	private const int BOTTOM_LIMIT_Y = -50;

	public UIUpdater timerUpdater;
	public TextMeshProUGUI timerText;
	public ShtickControl shtick;
	public RectTransform content;
	public RectTransform scrollRect;
	public ScrollRect scroll;
	public RectTransform titleImageBGRoot;
	public RectTransform tracksRoot;
	public RectTransform circlesRoot;
	public UIChallengesProgressElement levelImagePrefab;
	public Image bg1;
	public RectTransform bg2;
	public TextMeshProUGUI titleText;
	public TextMeshProUGUI overviewText;

	public CustomGradient bgGradient;

	public GameObject playButton;

	/// <summary>
	/// Offset applied to the shtick when the current level holds an unfinished reward, so it sits
	/// beside the reward marker rather than on the circle.
	/// </summary>
	private Vector2 _posFixReward = new Vector2(50, 0);

	private DailyChallenge _challenge;
	private bool _fromMatch3;

	/// <summary>
	/// Either zero or _posFixReward; GenerateMap sets it for a Match-3 return so
	/// OnCenterItemCallback can apply the reward offset after the scroll animation.
	/// </summary>
	private Vector2 _posFixRewardToAnim;
	/// <summary>
	/// Set by EnableShtick(false); while true, LimitScroll neither clamps the content nor toggles
	/// the shtick.
	/// </summary>
	private bool _isWindowClosing;

	/// <summary>
	/// Fractions of the scrollable height that bound the content position; chosen in GenerateMap,
	/// applied in LimitScroll.
	/// </summary>
	private float _minSlValue;
	private float _maxSlValue;

	#region Res
	private GameObject _bgPrefab1;
	private GameObject _bgPrefab2;
	private GameObject _rewardPrefab;
	private UITrackElement _trackPrefab;
	private GameObject _titleBGPrefab;

	private Sprite[] _tracks;
	#endregion

	// The play button starts the challenge's next level.
	protected override void CreateWindow()
	{
		base.CreateWindow();
		playButton.AddComponent<Button>().onClick.AddListener(OpenStartMatch3Window);
	}

	public void SetData(DailyChallenge dc, bool fromM3 = false)
	{
		_challenge = dc;
		_fromMatch3 = fromM3;
	}

	private void PrepareResources()
	{
		_bgPrefab1 = ResourceManager.GetResource<GameObject>(PATH_TO_CHALLENGES_PREFABS, _challenge.DCSO.bgPrefabName1);
		_bgPrefab2 = ResourceManager.GetResource<GameObject>(PATH_TO_CHALLENGES_PREFABS, _challenge.DCSO.bgPrefabName2);
		_rewardPrefab = ResourceManager.GetResource<GameObject>(PATH_TO_CHALLENGES_PREFABS, _challenge.DCSO.rewardPrefabName);
		_trackPrefab = ResourceManager.GetResource<UITrackElement>(PATH_TO_CHALLENGES_PREFABS, _challenge.DCSO.trackPrefabName);
		_titleBGPrefab = ResourceManager.GetResource<GameObject>(PATH_TO_CHALLENGES_PREFABS, _challenge.DCSO.titleBGPrefabName);
	}

	/// <summary>
	/// Track sprites come from the shared UI bundle, looked up by the track object's name.
	/// </summary>
	private Sprite GetTrackSprite(string name)
	{
		Sprite spr = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<Sprite>("uibundle", name, true);
		return spr;
	}

	public override void OpenWindow()
	{
		base.OpenWindow();

		UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").HideHUD(UIAnimationMode.Default);

		// Without SetData, or after a close cleared it, the challenge currently being played is
		// used.
		if (_challenge == null)
		{
			_challenge = MonoSingleton<GameController>.Instance.DailyChallenges.GetCurrentPlayingChallenge();
			if (_challenge == null)
			{
				Debug.LogError("Error, no challenge!!!");
				CloseWindow();
				return;
			}
		}

		_isWindowClosing = false;

		PrepareResources();
		// The title and background prefabs are optional, but the map can't be drawn without tracks
		// and reward markers.
		if (_trackPrefab == null || _rewardPrefab == null)
		{
			CloseWindow();
			return;
		}

		if (_titleBGPrefab != null)
		{
			Instantiate(_titleBGPrefab, titleImageBGRoot, false);
		}

		titleText.text = Language.Get(_challenge.DCSO.titleTextKey, "Common");
		overviewText.text = Language.Get(_challenge.DCSO.descriptionTextKey, "Common");
		// Refreshes the countdown once a second until CloseWindow stops the updater.
		timerUpdater.StartUpdater(() => UpdateChTime(), 1f);

		//content
		content.sizeDelta = new Vector2 (0, bg1.rectTransform.sizeDelta.y);
		content.anchoredPosition = Vector3.zero;


		//bg
		if (_bgPrefab1 != null)
		{
			Instantiate(_bgPrefab1, bgGradient.transform, false);
		}

		if (_bgPrefab2 != null)
		{
			Instantiate(_bgPrefab2, bg2, false);

		}
		GenerateMap();

		// The unlock count doubles as the zero-based index of the next level to play; once it
		// reaches the level count there is nothing left to start.
		int pos = _challenge.GetCurrentMatch3UnlockCount();
		if (pos >= _challenge.Match3LevelListLength())
		{
			playButton.SetActive(false);
		}
		else
		{
			playButton.SetActive(true);
		}

		// Hides the number on the just-finished level so OnCenterItemCallback can fade it back in.
		if (_fromMatch3 && pos > 0)
		{
			var elem = circlesRoot.GetChild(pos - 1).GetComponent<UIChallengesProgressElement>();
			elem.textElement.alpha = 0f;
		}
	}

	private void UpdateChTime()
	{
		int secondsLeft = _challenge.GetSecondsLeft();
		// A negative value means the challenge has expired: the play button is hidden and the
		// challenge list is refreshed.
		if(secondsLeft >= 0)
		{
			timerText.text = TextUtils.SecondsToText(secondsLeft);
		}
		else
		{
			timerText.text = "---";
			playButton.SetActive(false);
			MonoSingleton<GameController>.Instance.DailyChallenges.UpdateChallenges();
		}
	}

	private void GenerateMap()
	{
		int mapLen = _challenge.Match3LevelListLength();
		int curPos = _challenge.GetCurrentMatch3UnlockCount();

		string [] map = TRACK_MAP.Split (',');
		// Only levels that have an entry in the challenge's map data get a circle.
		int mLen = Mathf.Min(_challenge.DCSO.map.Length,mapLen);

		List<int> rewardLevels = _challenge.GetRewardLevels();

		Vector3 flipX = new Vector3(-1f,1f,1f);
		// Adding the track's current x scale to this keeps any horizontal flip already applied
		// while inverting y.
		Vector3 flipY = new Vector3 (0f, -1f, 1f);

		_posFixRewardToAnim = Vector2.zero;

		// Example: 20 levels on a 30-entry map give visiblePart 0.667, so _minSlValue is random
		// between 0 and 0.333 and _maxSlValue is 0.667 above it.
		float visiblePart = (float)mLen / _challenge.DCSO.map.Length;
		_minSlValue = UnityEngine.Random.Range(0, 1f - visiblePart);
		_maxSlValue = _minSlValue + visiblePart;

		for(int i = 0 ; i < mLen ; i++)
		{			
			UIChallengesProgressElement circle =  Instantiate(levelImagePrefab, circlesRoot, false);
			circle.name = "circle" + i;
			circle.textElement.text = (i + 1).ToString();

			if (circle.textElement.alpha < 1f)
			{
				circle.textElement.alpha = 1f;
			}

			RectTransform circleTr = circle.GetComponent<RectTransform>();
			circleTr.anchoredPosition = _challenge.DCSO.map[i].circlePos;

			// Levels before the unlock count are finished.
			bool isViewd = (i < curPos);
			circle.UpdateElement (isViewd);

			// For a normal open both branches run: the circle at curPos - 1 centres first, then
			// the circle at curPos overrides the scroll and shtick. After a Match-3 game only the
			// previous circle is used, and MoveAnim later moves forward.
			if (curPos >= 0) {
				int lastPos = (curPos - 1);
				if(i == curPos && !_fromMatch3)
				{
					CenterToItem (_challenge.DCSO.map[curPos].circlePos, 1f);
					shtick.MoveShtickImmediately (_challenge.DCSO.map[curPos].circlePos);
					circle.textElement.gameObject.SetActive(false);
				}
				else if(i == lastPos)
				{
					CenterToItem (_challenge.DCSO.map[lastPos].circlePos, 1f);
					shtick.MoveShtickImmediately (_challenge.DCSO.map[lastPos].circlePos);

					// All levels finished: the last circle keeps the shtick and its number is
					// hidden.
					if (_challenge.Match3LevelListLength() == curPos)
					{
						circle.textElement.gameObject.SetActive(false);
					}
				}
			}

			// Reward levels are stored as 1-based level numbers, hence i + 1.
			if (rewardLevels != null && rewardLevels.Contains(i + 1))
			{
				circle.SetLevelNum(i + 1);
				if(isViewd)
				{
					circle.SetRewardToggle (false);
				}
				else
				{
					// Unfinished reward levels show the reward prefab. When that level is the
					// current one, the shtick is shifted by _posFixReward, either at once or,
					// after Match-3, when MoveAnim's scroll completes.
					circle.SetRewardToggle (true, _rewardPrefab);

					if(curPos == i)
					{
						if(!_fromMatch3)
						{
							shtick.MoveShtickImmediately(_challenge.DCSO.map[curPos].circlePos + _posFixReward);
						}
						else
						{
							_posFixRewardToAnim = _posFixReward;
						}
					}	
				}
			}
			else
			{
				circle.SetRewardToggle (false);
			}

			// mLen circles are joined by mLen - 1 tracks, each placed at the trackPos of the
			// circle it starts from.
			if(i < mLen - 1)
			{
				string trackId = map[i];

				char number = trackId[0];
				// Only the first character is parsed, e.g. "7lu" gives num 6 and the name
				// "track_7", which is also the sprite name.
				int num = int.Parse(number.ToString()) - 1;
			
				UITrackElement track =  Instantiate(_trackPrefab,tracksRoot, false);
				track.name = "track_" + (num + 1);

				RectTransform trackTr = track.GetComponent<RectTransform>();
				trackTr.anchoredPosition = _challenge.DCSO.map[i].trackPos;

				Sprite trackSpr = GetTrackSprite(track.name);
				track.SetTrack(trackSpr, trackSpr);

				if(trackId.Contains("l"))
				{
					track.FlipTrack(flipX);
				}
					
				if(trackId.Contains("u"))
				{
					track.FlipTrack( flipY + new Vector3 (track.TrackTr().localScale.x, 0f, 0f));
				}
			}
		}
	}

	private void MoveAnim()
	{
		int pos = _challenge.GetCurrentMatch3UnlockCount();
		// Nothing is animated before any level is finished, nor when the count lies past the end
		// of the map data.
		if(pos > 0)
		{
			if(pos < _challenge.DCSO.map.Length)
			{
				CenterToItem (_challenge.DCSO.map[pos].circlePos, 1f, () =>
				{
					OnCenterItemCallback(pos);
				});
			}
			else if(pos == _challenge.DCSO.map.Length)
			{
				CenterToItem (_challenge.DCSO.map[pos - 1].circlePos, 1f);
				shtick.MoveShtickImmediately (_challenge.DCSO.map[pos - 1].circlePos);
			}
		}
	}

	private void OnCenterItemCallback(int pos)
	{
		// The window may have closed and cleared the challenge before the scroll tween completed.
		if (_challenge == null)
		{
			return;
		}

		shtick.MoveShtick (_challenge.DCSO.map [pos].circlePos + _posFixRewardToAnim, 1f);

		// Fades the number out on the newly current circle and back in on the finished one hidden
		// by OpenWindow; pos is at least 1 here because MoveAnim checks it.
		if(pos < circlesRoot.childCount)
		{
			UIChallengesProgressElement music = circlesRoot.GetChild(pos).GetComponent<UIChallengesProgressElement>();
			music.textElement.DOFade(0f, 1f);

			UIChallengesProgressElement chest = circlesRoot.GetChild(pos - 1).GetComponent<UIChallengesProgressElement>();
			chest.textElement.DOFade(1f, 1f);
		}
	}

	public override void CloseWindow()
	{
		base.CloseWindow();

		UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").ShowHUD(false);

		timerUpdater.StopUpdater();
		// Also sets _isWindowClosing, freezing LimitScroll until EnableShtick(true).
		EnableShtick(false);
		_fromMatch3 = false;
	}

	public override void OnWindowStateChanged()
	{
		base.OnWindowStateChanged();

		if(CurrentState == WindowState.Opened)
		{
			// After a Match-3 return the forward move waits until the window has reached Opened.
			if(_fromMatch3)
			{
				MoveAnim();
			}
			else
			{
				shtick.PlayShtickAI();
			}
		}
		else if(CurrentState == WindowState.Closed)
		{
			foreach(RectTransform obj in bg1.rectTransform)
			{
				Destroy(obj.gameObject);
			}

			foreach(RectTransform obj in bg2)
			{
				Destroy(obj.gameObject);
			}

			foreach(RectTransform obj in tracksRoot)
			{
				Destroy(obj.gameObject);
			}

			foreach(RectTransform obj in circlesRoot)
			{
				Destroy(obj.gameObject);
			}

			foreach (RectTransform obj in titleImageBGRoot)
			{
				Destroy(obj.gameObject);
			}
			// Cleared so the next OpenWindow without SetData falls back to the currently playing
			// challenge.
			_challenge = null;
		}
	}

	public void OpenStartMatch3Window()
	{
		if(_challenge == null)
		{
			return;
		}

		int[] levels = _challenge.GetMatch3Levels(true);
		// Marks the challenge as in progress and saves its end time before the window closes and
		// Match-3 is started.
		_challenge.CurrentState = DailyChallengeState.Progress;
		_challenge.SaveEndTime();

		CloseWindow();
		MonoSingleton<GameController>.Instance.GardenSceneGameEventsQueue.TryDequeueCurrentWindow();

		MonoSingleton<SceneLoader>.Instance.TryStartMatch3();
	}

	/// <summary>
	/// The Vector2 argument is not used; the content's current position is clamped and the shtick's
	/// visibility recomputed.
	/// </summary>
	public void LimitScroll(Vector2 value)
	{
		if (!_isWindowClosing)
		{
			// Negative overflow of content over viewport, e.g. content 3000 and viewport 1000 give
			// -2000; with fractions 0.2 and 0.7 the y position is clamped between -1400 and -400.
			var itemHeight = -(content.sizeDelta.y - scrollRect.sizeDelta.y);
			float posY = Mathf.Clamp(content.anchoredPosition.y, itemHeight * _maxSlValue, itemHeight * _minSlValue);
			content.anchoredPosition = new Vector2(content.anchoredPosition.x, posY);

			float allShticPosY = content.anchoredPosition.y + shtick.GetRectTr().anchoredPosition.y;


			shtick.gameObject.SetActive(!(allShticPosY < BOTTOM_LIMIT_Y || allShticPosY > TOP_LIMIT_Y));
		}
	}

	public void CenterToItem(Vector2 obj, float duration, TweenCallback onComplete = null)
	{
		// Puts the given map point at the viewport's vertical middle, e.g. y 1500 in a 1000-high
		// viewport gives -1000.
		float resPos = -(obj.y - scrollRect.sizeDelta.y / 2);

		content.DOAnchorPosY(resPos, duration).OnComplete(() => 
		{
			if(onComplete != null)
			{
				onComplete.Invoke();
			}
		});
	}

	public void OpenRewardInfo(int levelNum)
	{
		if (_challenge == null)
		{
			return;
		}

		// Opens the reward popup in info mode and hides the shtick; that popup's CloseWindow calls
		// EnableShtick(true) to bring it back.
		UIChallengeRewardPopUp ui = UIMainController.Instance.GetWindow<UIChallengeRewardPopUp>("ChallengeRewardPopup");

		ChallengeRewardData reward = _challenge.GetRewardByLevelNumber(levelNum);
		BaseReward rewardObject = BaseReward.CreateRewardByType(reward.type, reward.amount, reward.reqName, reward.additionalName);

		ui.SetData(_challenge, reward, rewardObject, true);

		EnableShtick(false);
		ui.OpenWindow ();
	}

	public void EnableShtick(bool status)
	{
		// Hiding the shtick also freezes LimitScroll.
		_isWindowClosing = !status;

		shtick.gameObject.SetActive (status);
		if (status)
		{
			shtick.PlayShtickAI();
		}
		else
		{
			shtick.StopShtickAI();
		}
	}
}
