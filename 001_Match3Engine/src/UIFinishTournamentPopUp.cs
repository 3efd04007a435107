/*
 * Shows the end of a match-3 tournament with the player's place and score, and claims its rewards
 * from the server. SetData must run before OpenWindow, which reads the stored tournament to fill
 * the texts, pick the type-specific visual set and play a jingle. GetReward asks the tournament
 * system to finish the tournament. On success, OnGetRewardCheckFinish grants and saves the
 * rewards, queues a reward popup and drops the stored tournament. The popup closes whatever the
 * response is.
 */
using System;
using Assets.Scripts.Core;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static UnityEngine.RectTransform;

public class UIFinishTournamentPopUp : UIBaseWindow
{
    [SerializeField] private TextMeshProUGUI _overviewText;
    [SerializeField] private TextMeshProUGUI _scoreText;
    [SerializeField] private TextMeshProUGUI _placeText;
    [SerializeField] private TMP_Text _titleText;
    [SerializeField] private GameObject[] sets;
    [SerializeField] private Image _rewardIcon;

    private M3Tournament _m3Tour;
    private bool _isCheckRewards;

    /// <summary>
    /// Lets another object replace the title text component before OpenWindow writes the localized
    /// title into it.
    /// </summary>
    public TMP_Text TitleText
    {
        set { _titleText = value; }
    }

    public override void OpenWindow()
    {
        base.OpenWindow();
        UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").HideHUD(UIAnimationMode.Default);
        // The position is wrapped in a color tag. For Arabic the whole tagged string is reversed
        // before it goes into the localized sentence.
        var posText = string.Format("<color=#DF6204FF>{0}</color>", _m3Tour.Position);
        if (LocalizationUtils.IsCurrentLanguageArabic())
        {
            posText = LocalizationUtils.ReverseArabicString(posText);
        }
        _overviewText.text = string.Format(Language.Get("Tournament.GetRewardOverview", "Tournaments"), posText);
        _placeText.text = _m3Tour.Position.ToString();
        _titleText.text = Language.Get(GetTitleKey(), "Tournaments");
        RefreshUI((int) _m3Tour.Type);

        var audio = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<AudioClip>("audioresources", "win_jingle_v3");
        if (audio)
        {
            MonoSingleton<AudioManager>.Instance.gameMusic.Pause();
            MonoSingleton<AudioManager>.Instance.PlayUISound(audio);
            InvokeHelper.Invoke(delegate
            {
                MonoSingleton<AudioManager>.Instance.gameMusic.Play();
            }, audio.length);
        }

        if(MonoSingleton<AnalyticsController>.HasInstance)
        {
            MonoSingleton<AnalyticsController>.Instance.TrackTournamentScreen("tour_fin");
        }
    }

    /// <summary>
    /// Maps Day, Week and Month to their result keys; any other type falls back to the generic over
    /// key.
    /// </summary>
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
        return "Tournament.Over";
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").ShowHUD();
    }

    public void SetData(M3Tournament m3Tour)
    {
        _m3Tour = m3Tour;
        _isCheckRewards = false;
        UpdateIcon();
    }

    private void UpdateIcon()
    {
        var reward = _m3Tour.GetM3Reward();
        if (reward != null)
        {
            _rewardIcon.sprite = reward.GetIcon();
        }
    }

    /// <summary>
    /// Activates only the set whose index equals the tournament type's integer value, so for a
    /// value of 1 only sets[1] stays visible. A value past the array end hides every set.
    /// </summary>
    private void RefreshUI(int type)
    {
        for (int i = 0; i < sets.Length; i++)
        {
            sets[i].SetActive(i == type);
        }
        _scoreText.text = _m3Tour.Score.ToString();
    }

    public void GetReward()
    {
        // One claim per SetData call; SetData clears the flag.
        if (_isCheckRewards) return;
        _isCheckRewards = true;
        // The last argument, true, is passed to FinishTournament, and the response arrives in
        // OnGetRewardCheckFinish.
        MonoSingleton<GameController>.Instance.M3Tournaments.FinishTournament(_m3Tour.Id, OnGetRewardCheckFinish, true);
    }

    public void OnGetRewardCheckFinish(GameServerResponseStatus status, M3Tournaments.M3TournamentDTO m3t)
    {
        if (status == GameServerResponseStatus.Ok)
        {
            if (_m3Tour.rewards != null)
            {
                var rlist = _m3Tour.GetRewardList();
                if (rlist != null)
                {
                    rlist.ReceiveAllRewards(RewardSourceType.Tournament);
                    MonoSingleton<StorageController>.Instance.SaveAll();
                    if (MonoSingleton<AnalyticsController>.HasInstance)
                    {
                        var srcId = string.Format("tournament_{0}", _m3Tour.Id);
                        MonoSingleton<AnalyticsController>.Instance.TrackReward(rlist, srcId, "location");
                    }
                }
            }

            // Copied to a local because the popup callback runs later, after _m3Tour has been set
            // to null below.
            var tour = _m3Tour;
            MonoSingleton<GameController>.Instance.GardenSceneGameEventsQueue.Enqueue(
                new ShowPopupGameEvent<UITournamentRewardPopup>("TournamentReward", (w) =>
                {
                    w.SetData(tour.Type, tour.GetM3Reward());
                    w.OpenPopup(x => { });
                }, GameEventsPriority.Highest, tour.Id));
            _m3Tour = null;
        }
        else if (status == GameServerResponseStatus.OfflineError)
        {
            // Offline errors show the lost-connection dialog; other non-Ok statuses only close the
            // popup.
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("LostConnectionDialog", x => { }, TypeMessage.ActionRequireNetwork);
        }
        CloseWindow();
    }

    public void OnInfoButtonClick()
    {
    }

    public void OnRewardIconClick(RectTransform butRect)
    {
        // The tournament is null once rewards have been claimed, so the detail popup does not open
        // then.
        if (_m3Tour != null)
        {
            var popUp = UIMainController.Instance.GetWindow<DetailRewardPopUp>("DetailRewardPopUp");
            popUp.SetData(_m3Tour.GetM3Reward(), butRect);
            popUp.OpenWindow();
        }
    }

    private void OnRequestTimeOut()
    {
        CloseWindow();
    }
}
