/*
 * Tournament leaderboard window with one tab per tournament type; the tab index doubles as the
 * type value. Opening selects tab 0, shows a loading spinner and requests leaderboard data. The
 * callback caches one leaderboard per type and redraws the current tab. ChangeTab highlights the
 * tab, restarts the countdown and redraws from the cache. A redraw shows the empty state when the
 * tournament is missing, expired or below the minimum entry count; otherwise it fills pooled rows
 * and scrolls the player's row toward the middle.
 */
using UnityEngine;
using TMPro;
using System.Collections.Generic;

public class UITournamentRatingWindow : UIBaseWindow
{
    public GameObject elements;
    public GameObject noGroup;
    public GameObject loadingCircle;

    public UIChangeElement[] uiChangeElements;
    public UITournamentElement myElement;

    public UIUpdater timer;
    public TextMeshProUGUI timerT;

    [SerializeField] private GameObject _goOutdated;
    [SerializeField] private UIBaseLeaderboardElement _elementMy;
    [SerializeField] private UIBaseLeaderboardElement _elementMy2;
    [SerializeField] private UIBaseLeaderboardElement _elementPrefab;

    [SerializeField] private Transform _elementsRoot;
    [SerializeField] private RectTransform _viewportRect;

    /// <summary>
    /// Selected tab index, cast to M3TournamentType wherever a type is needed.
    /// </summary>
    private int _currentRating = 0;
    /// <summary>
    /// True after a failed fetch; drives the outdated marker in both the list and empty views.
    /// </summary>
    private bool _isOutDated = false;

    [SerializeField]
    private GameObject ShineEffectGO;

    /// <summary>
    /// Pooled leaderboard rows. A redraw hides all of them and reuses them, and only CloseWindow
    /// destroys them.
    /// </summary>
    private List<UIBaseLeaderboardElement> _elementsList = new List<UIBaseLeaderboardElement>();
    /// <summary>
    /// Cached leaderboards per tournament type, filled by the fetch callback and cleared on close.
    /// </summary>
    private Dictionary<M3Tournaments.M3TournamentType, M3Tournaments.M3TournamentLeaderboard> _leaderboard = new Dictionary<M3Tournaments.M3TournamentType, M3Tournaments.M3TournamentLeaderboard>();

    public void OnEditNameClicked()
    {
        var userWindow = UIMainController.Instance.GetWindow<UIUserInputWindow>("UserInput");
        // Init runs again after the name popup so the leaderboard is refetched with the new name.
        userWindow.OpenPopup(x => Init());
    }

    public override void OpenWindow()
    {
        base.OpenWindow();
        Init();

        if (MonoSingleton<AnalyticsController>.HasInstance)
        {
            MonoSingleton<AnalyticsController>.Instance.TrackTournamentClickOn("tour_leaderb");
        }
    }

    private void Init()
    {
        // The tab is drawn before the fetch from whatever the cache holds; after a close the cache
        // is empty, so the empty view shows until the callback redraws.
        ChangeTab(0);
        
        elements.SetActive(false);
        noGroup.SetActive(false);
        loadingCircle.SetActive(true);

        MonoSingleton<GameController>.Instance.M3Tournaments.GetLeaderboardData(RecieveCallbackAndUpdateLeaderboard);
    }

    public override void CloseWindow()
    {
        base.CloseWindow();

        foreach (var item in _elementsList)
        {
            Destroy(item.gameObject);
        }

        _elementsList.Clear();

        _leaderboard.Clear();
    }

    public override void ReceiveUIEvents(UIEventsArgs args)
    {
        var eventType = args.eventType;

        switch (eventType)
        {
            case UIEventType.TournamentUpdated:
            case UIEventType.TournamentExpired:
                ChangeTab(_currentRating);
                break;
        }
    }

    private void RecieveCallbackAndUpdateLeaderboard(bool res, List<M3Tournaments.M3TournamentLeaderboard> leaderboard)
    {
        // A failed result marks the data outdated and takes the empty path even when a list was
        // returned.
        _isOutDated = !res;
        elements.SetActive(true);

        if (leaderboard != null && !_isOutDated)
        {
            loadingCircle.SetActive(false);

            _leaderboard.Clear();

            for(int i = 0; i < leaderboard.Count; i++)
            {
                // When a type appears more than once, the first leaderboard is kept.
                if(!_leaderboard.ContainsKey(leaderboard[i].type))
                {
                    _leaderboard.Add(leaderboard[i].type, leaderboard[i]);
                }
            }

            RefreshUIElements((M3Tournaments.M3TournamentType)_currentRating);
        }
        else
        {
            ShowEmptyLeaderboard();
            myElement.ClearUIItemData((M3Tournaments.M3TournamentType)_currentRating);
            loadingCircle.SetActive(false);
        }
    }

    private void RefreshUIElements(M3Tournaments.M3TournamentType type)
    {
        if (_leaderboard != null && _leaderboard.ContainsKey(type))
        {
            RefreshUIElements(_leaderboard[type]);
        }
        else
        {
            RefreshUIElements(null);
        }            
    }

    private void RefreshUIElements(M3Tournaments.M3TournamentLeaderboard lb)
    {
        if (lb == null)
        {
            ShowEmptyLeaderboardAndInitMyScore(lb, false);
            return;
        }

        var tour = MonoSingleton<GameController>.Instance.M3Tournaments.GetTournamentByType(lb.type);

        // The list is shown only for an unexpired tournament whose leaderboard total reaches the
        // configured minimum.
        var showLb = tour != null && !tour.IsExpired && !(lb.totalCount < ResourceManager.GetTournamentSettings().minValueToShowLB);

        if (!showLb)
        {
            ShowEmptyLeaderboardAndInitMyScore(lb, true);
            return;
        }

        ShineEffectGO.SetActive(true);

        // All pooled rows are hidden first; the rows used below are reactivated, so leftovers from
        // a longer earlier list stay hidden.
        _elementsList.ForEach(x => x.gameObject.SetActive(false));

        var myPosition = 0;
        var usedElements = 0;
        for (int i = 0; i < lb.list.Count; i++)
        {
            var item = lb.list[i];

            // The player's entry fills the two dedicated elements instead of a pooled row, with
            // the avatar taken from stored progress, and its list index is kept for scrolling.
            if (item.mine)
            {
                item.aid = MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.AvatarId;
                _elementMy2.gameObject.SetActive(true);
                _elementMy.SetUIItemData(item, tour);
                _elementMy2.SetUIItemData(item, tour);
                _elementMy.transform.SetAsLastSibling();
                myPosition = i;
            }
            else
            {
                // The pool grows only when the list needs more rows than were created before.
                if (_elementsList.Count <= usedElements)
                {
                    _elementsList.Add(Instantiate(_elementPrefab, _elementsRoot, false));
                }

                var element = _elementsList[usedElements];
                element.gameObject.SetActive(true);
                element.SetUIItemData(item, tour);
                // Moving each row to the end, in list order, keeps sibling order equal to
                // leaderboard order.
                element.transform.SetAsLastSibling();
                usedElements++;
            }
        }

        elements.SetActive(true);
        _goOutdated.SetActive(_isOutDated);
        noGroup.SetActive(false);

        var elementHeight = _elementMy.GetComponent<RectTransform>().rect.height;

        // Scrolls so the player's row is centred, clamped so the top and bottom are not overshot.
        // With 100-unit rows, the player at index 10, a 500-unit viewport and 20 entries: diff =
        // 10.5*100 - 250 = 800 and max = 2000 - 500 = 1500, so the offset is 800.
        var diff = (myPosition + 0.5f) * elementHeight - _viewportRect.rect.height * .5f;
        var max = lb.list.Count * elementHeight - _viewportRect.rect.height;
        diff = Mathf.Clamp(diff, 0, max);
        var rt = _elementsRoot.GetComponent<RectTransform>();
        rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, diff);
    }

    private void ShowEmptyLeaderboardAndInitMyScore(M3Tournaments.M3TournamentLeaderboard lb, bool hasLeaderboard)
    {
        ShowEmptyLeaderboard();
        
        //init score
        if (hasLeaderboard)
        {
            // The player's own entry is looked up in the list to fill the score element under the
            // empty view.
            myElement.SetUIItemData(lb.list.Find(x => x.mine), (M3Tournaments.M3TournamentType)_currentRating);
        }
        else
        {
            myElement.ClearUIItemData((M3Tournaments.M3TournamentType)_currentRating);
        }
    }

    private void ShowEmptyLeaderboard()
    {
        ShineEffectGO.SetActive(false);

        elements.SetActive(false);
        _elementMy2.gameObject.SetActive(false);
        _goOutdated.SetActive(_isOutDated);
        noGroup.SetActive(true);
    }

    private void UpdateTime(int endTournamentTime)
    {
        // Remaining seconds are the tournament end minus server time; once below 1 the updater
        // stops.
        var remainingTime = endTournamentTime - GameServer.Instance.GetServerTime().value;
        timerT.text = TextUtils.SecondsToText(remainingTime);
        if (remainingTime < 1)
        {
            timer.StopUpdater();
        }
    }

    public void ChangeTab(int id)
    {
        _currentRating = id;

        var curTab = (M3Tournaments.M3TournamentType)id;

        for (int i = 0; i < uiChangeElements.Length; i++)
        {
            UpdateUIChangeElement(i, i == id);
        }

        // Any countdown from the previous tab is stopped before a new one starts.
        timer.StopUpdater();

        var tour = MonoSingleton<GameController>.Instance.M3Tournaments.GetTournamentByType(curTab);
        // A countdown ticking every second starts only if the tournament still has time left;
        // otherwise the empty time text is shown.
        if (tour != null && tour.EndTournamentTime - GameServer.Instance.GetServerTime().value > 0)
        {
            timer.StartUpdater(() => UpdateTime(tour.EndTournamentTime), 1f);
        }
        else
        {
            timerT.text = TextUtils.GetEmptyTimeText();
        }

        RefreshUIElements(curTab);
    }

    public void OnInfoButtonClick()
    {
        UIMainController.Instance.GetWindow<UISimplePopupWindow>("TournamentFUE").OpenWindow();

        if (MonoSingleton<AnalyticsController>.HasInstance)
        {
            MonoSingleton<AnalyticsController>.Instance.TrackTournamentClickOn("hint");
        }
    }

    private void UpdateUIChangeElement(int index, bool status)
    {
        var item = uiChangeElements[index];

        item.topButBg.enabled = status;

        // mainBG is optional on a tab element, so it is checked before use.
        if (item.mainBG)
            item.mainBG.enabled = status;

        item.timerBg.enabled = status;
    }

    public void OnButtonPlayClick()
    {
        // The window closes first, then the game window starts the match.
        CloseWindow();

        var gameWindow = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
        gameWindow.OnStartMatch3ButtonClick();
    }
}
