/*
 * Tournament reward popup. SetData picks the background for the tournament type and spawns one
 * reward item per reward at the first animation point. Opening locks the buttons and Escape. Once
 * the window is Open, the items fly along a curved path into a centred row, staggered by _delay,
 * then hand off to the game window's reward animation. A shared end time unlocks the buttons and
 * raises rewardsRoot; closing destroys the items and kills that animation.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UITournamentRewardPopup : UISimplePopupWindow {

    [SerializeField]
    private float _margin;
    [SerializeField]
    private Vector2 _animPoint1;
    [SerializeField]
    private Vector2 _animPoint2;
    [SerializeField]
    private float _animDuration;
    [SerializeField]
    private GameObject[] _backgrounds;
    [SerializeField]
    private Animation _giftAnimation;
    [SerializeField]
    private float _maxScale;
    [SerializeField]
    private float _flightDelay;
    [SerializeField]
    private float _delay;
    [SerializeField]
    private Button[] _buttons;

    public RectTransform rewardsRoot;
    private UIRewardItem[] _goRewards;
    /// <summary>
    /// Stores rewardsRoot's sibling position on the first open, so later opens can restore it after
    /// the flight moved it to last.
    /// </summary>
    private int _rewardSiblingIndex = -1;
    private bool _blockWindow;

    public override void OpenWindow() {
        base.OpenWindow();

        BringToTheForeground();
        if(_giftAnimation != null) {
            var clip = _giftAnimation.clip;
            // Samples the gift clip at time zero so the gift starts on its first frame before it
            // plays.
            clip.SampleAnimation(_giftAnimation.gameObject, 0);
        }

        _blockWindow = true;
        for(var i = 0; i < _buttons.Length; i++) {
            _buttons[i].interactable = false;
        }

        if(_rewardSiblingIndex < 0) _rewardSiblingIndex = rewardsRoot.GetSiblingIndex();
        else rewardsRoot.SetSiblingIndex(_rewardSiblingIndex);

        if(MonoSingleton<AnalyticsController>.HasInstance) {
            MonoSingleton<AnalyticsController>.Instance.TrackTournamentScreen("tour_reward");
        }
    }

    public override void CloseWindow() {
        base.CloseWindow();

        var window = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
        window.RewardAnimation.KillRewardAnimation();
    }

    public override void OnWindowStateChanged() {
        // With a gift animation, the flight waits _flightDelay so it follows the clip; without
        // one, the flight starts immediately.
        if(CurrentState == WindowState.Open) {
            if(_giftAnimation != null) {
                _giftAnimation.Play();
                InvokeHelper.Invoke(AnimateRewardFlight, _flightDelay);
            }
            else {
                AnimateRewardFlight();
            }
        }
        else if(CurrentState == WindowState.Closed) {
            // Destroys the items on close. _goRewards keeps the old references until the next
            // SetData, and the null checks in the flight callbacks rely on destroyed Unity objects
            // comparing equal to null.
            foreach(Transform child in rewardsRoot) {
                Destroy(child.gameObject);
            }
        }
    }

    public override void TryCloseWindowByEscapeButton() {
        if(_blockWindow) return;

        base.TryCloseWindowByEscapeButton();
    }

    public void SetData(M3Tournaments.M3TournamentType type, M3TournamentReward m3Reward) {
        UpdateBackground(type);

        if(m3Reward != null && m3Reward.rewards != null) {
            // An entry whose prefab is missing stays null but still counts toward the spacing and
            // timing of the others.
            _goRewards = new UIRewardItem[m3Reward.rewards.Length];
            for(int i = 0; i < m3Reward.rewards.Length; i++) {
                var reward = BaseReward.CreateRewardByRewardData(m3Reward.rewards[i]);
                var go = ResourceManager.GetResource<GameObject>("RewardPrefabs", reward.GetUIPrefabName());
                if(go != null) {
                    var item = Instantiate(go, rewardsRoot, false).GetComponent<UIRewardItem>();
                    item.SetReward(reward, true);
                    item.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
                    item.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
                    item.transform.localPosition = _animPoint1;
                    _goRewards[i] = item;
                }
            }
        }
    }

    private void UpdateBackground(M3Tournaments.M3TournamentType type) {
        for(int i = 0;i < _backgrounds.Length; i++) {
            // Only the background whose index equals the enum's integer value is active. A value
            // past the end of the array hides all backgrounds.
            _backgrounds[i].SetActive(i == (int)type);
        }
    }

    private void AnimateRewardFlight() {
        if(_goRewards == null) return;

        // Sorting, hand-off and unlocking all use the same end time, _animDuration + count *
        // _delay. For example, 3 rewards with duration 1 and delay 0.2 end at 1.6 seconds.
        InvokeHelper.Invoke(() => {
            rewardsRoot.SetAsLastSibling();
        }, _animDuration + _goRewards.Length * _delay);

        for(int i = 0; i < _goRewards.Length; i++) {
            var go = _goRewards[i];
            // Centres the row on x = 0. For example, 3 items with _margin 100 at i = 0, 1, 2 get x
            // = -100, 0, 100.
            var x = (i - (_goRewards.Length - 1) * 0.5f) * _margin;
            var path = new Vector3[] { _animPoint1, _animPoint2, new Vector2(x, 0) };
            InvokeHelper.Invoke(() => {
                if(go != null) {
                    go.transform.DOLocalPath(path, _animDuration, PathType.CatmullRom);
                    // Scales up to _maxScale over half the duration and yoyos back, so one pulse
                    // spans the whole flight.
                    var tween = go.transform.DOScale(Vector3.one * _maxScale, _animDuration * 0.5f);
                    tween.SetLoops(2, LoopType.Yoyo);
                    tween.Play();
                }
            }, _delay * i);

            var window = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
            InvokeHelper.Invoke(() => {
                if(go != null) {
                    // Every item hands off at the same moment, after the last flight finishes,
                    // rather than at the end of its own flight.
                    window.RewardAnimation.PlayRewardAnimation(go.rewardReference, go.GetComponent<UIRewardItem>().iconRect, null, go.rewardReference is BoosterReward);
                }
            }, _animDuration + _goRewards.Length * _delay);
        }

        InvokeHelper.Invoke(() => {
            _blockWindow = false;
            for(var i = 0; i < _buttons.Length; i++) {
                _buttons[i].interactable = true;
            }
        }, _animDuration + _goRewards.Length * _delay);
    }
}
