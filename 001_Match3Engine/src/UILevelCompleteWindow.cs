/*
 * Runs the level-complete screen. SetData fills the title, bonus counts and coin reward, and
 * OpenWindow prepares the HUD, an optional special-event panel and four hidden content groups.
 * Reaching the Opened state fades the groups in one after another, then flies coins and a key into
 * the HUD. The HUD coin counter first shows the balance minus the reward, and the landing coins
 * count it back up. Continue stops pending animation, sets the HUD counters to their final values,
 * completes started coin sequences, closes the window and runs the level finish chain, ending in a
 * booster-unlock popup or FinishInitLevel.
 */
using System.Collections.Generic;
using DG.Tweening;
using Match3Engine;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UILevelCompleteWindow : UIBaseWindow
{
    /// <summary>
    /// Write-only alias that assigns LevelNum.
    /// </summary>
    public TMP_Text LevelText { set => LevelNum = value; }

    public TMP_Text LevelNum;

    public TMP_Text Bonus1Count;
    public TMP_Text Bonus2Count;
    public TMP_Text Bonus3Count;
    public TMP_Text CoinsCount;
    public RectTransform CoinPoint;
    public Transform KeyPoint;
    public Image KeyObject;

    public RectTransform CoinPrefab;
    public GameObject KeyPrefab;

    public GameObject ShareButton;
    public GameObject infinityIcon;

    /// <summary>
    /// Reward coins from the last SetData call. PlayAnimations reads this value, so SetData must
    /// run before the fade chain ends.
    /// </summary>
    private int _coinsCount;
    /// <summary>
    /// Set by Continue so that a fade chain still running does not start the tournament panel and
    /// the coins afterwards.
    /// </summary>
    private bool _stopAllAnimations;
    private WindowEventPart _windowEventPart;
    [SerializeField] private GameObject _complexityStarElement = null;
    [SerializeField] private CanvasGroup _group1 = null;
    [SerializeField] private CanvasGroup _group2 = null;
    [SerializeField] private CanvasGroup _group3 = null;
    [SerializeField] private CanvasGroup _group4 = null;
    [SerializeField] private ParticleSystem _group1Particle = null;
    [SerializeField] private ParticleSystem _group2Particle = null;
    [SerializeField] private ParticleSystem _group3Particle = null;
    [SerializeField] private ParticleSystem _group4Particle = null;
    [SerializeField] private AnimationCurve _curve1 = null;
    [SerializeField] private AnimationCurve _curve2 = null;
    [SerializeField] private UIM3TournamentPanel _m3TournamentPanel = null;

    [SerializeField] private Vector2 _defaultOffset = Vector2.zero;
    [SerializeField] private Vector2 _specialEventRootOffset = Vector2.zero;

    /// <summary>
    /// Coin sequences are kept here so Continue can complete them early.
    /// </summary>
    private List<Sequence> _startedTweens = new List<Sequence>();

    protected override void CreateWindow()
    {
        base.CreateWindow();
        // The share button starts hidden, and ReceiveUIEvents hides it again after a post is
        // shared.
        ShareButton.SetActive(false);
    }

    public override void OpenWindow()
    {
        base.OpenWindow();
        // A non-null part means a special-event window opened beside this one. That moves the
        // content root to the alternate offset and changes the ShowAlice call.
        _windowEventPart = MonoSingleton<GameController>.Instance.SpecialEvents.TryShowSpecialEventWindow(
            new UISpecialEventParams() { invokerKey = nameId, changed = true });

        transform.GetChild(0).localPosition = _windowEventPart != null ? _specialEventRootOffset : _defaultOffset;
        _stopAllAnimations = false;

        MonoSingleton<HUDController>.Instance.HideHUD();
        MonoSingleton<HUDController>.Instance.ShowInventory();
        MonoSingleton<HUDController>.Instance.ShowAlice(true, _windowEventPart != null);
        MonoSingleton<HUDController>.Instance.DisableButtons();

        var level = MonoSingleton<GameController>.Instance.GetMatch3Level();
        // Complexity is looked up for level - 1, and only a positive value shows the star.
        var complexity = LevelLoadController.Instance.GetLevelСomplexity(level-1);
        if (complexity > 0)
        {
            _complexityStarElement.SetActive(0< complexity);
        }
        else
        {
            _complexityStarElement.SetActive(false);
        }

        // All four groups start transparent so the fade chain in OnWindowStateChanged reveals
        // them.
        _group1.alpha = 0f;
        _group2.alpha = 0f;
        _group3.alpha = 0f;
        _group4.alpha = 0f;
    }

    public override void OnWindowStateChanged()
    {
        base.OnWindowStateChanged();

        if (CurrentState == WindowState.Opened)
        {
            if (MonoSingleton<AudioManager>.HasInstance)
                MonoSingleton<AudioManager>.Instance.PlayDefaultUISound(AudioClipType.GirlWin);

            // The key badge shows +1 outside infinity mode and 0 inside it. This matches
            // PlayAnimations, which spawns the key only outside infinity mode.
            KeyObject.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = LevelLoadController.Instance.SequenceMode !=LevelSequenceMod.InfinityMode ?  "+1":"0";
            _group1Particle.Play();
            // Each group fades in over 0.5 s and starts the next one from its OnComplete, so the
            // fourth finishes about 2 s after opening. The stop flag is checked only at the very
            // end.
            _group1.DOFade(1f, 0.5f).OnComplete(() =>
            {
                _group2Particle.Play();
                _group2.DOFade(1f, 0.5f).OnComplete(() =>
                {
                    _group3Particle.Play();
                    _group3.DOFade(1f, 0.5f).OnComplete(() =>
                    {
                        _group4Particle.Play();
                        _group4.DOFade(1f, 0.5f).OnComplete(() =>
                        {
                            if (!_stopAllAnimations)
                            {
                                _m3TournamentPanel.ShowPanel(false, true);
                                PlayAnimations();
                            }
                        });
                    });
                });
            });
        }
    }

    public override void TryCloseWindowByEscapeButton()
    {
        ButtonContinueAction();
    }

    private void PlayAnimations()
    {
        int maxGems = 10;

        // Caps the number of flying coins at maxGems: 25 reward coins give 10 coins, and 7 give 7.
        // A zero or negative reward gives none, so the loop does not run.
        int gems = Mathf.Clamp(_coinsCount, _coinsCount, maxGems);

        // Coins are spawned under the Match3 window's AnimController rectangle.
        RectTransform coinsGroup = UIMainController.Instance.GetWindow<UIMatch3Window>("Match3Window").AnimController.GetComponent<RectTransform>();

        // The balance before the reward, which is the base each landing coin adds to.
        int prevValue = MonoSingleton<GameController>.Instance.GetCoins() - _coinsCount;

        float animEnd = 0f;

        for (int i = 0; i < gems; i++)
        {
            RectTransform coinTr = Instantiate(CoinPrefab, coinsGroup, false);
            coinTr.position = CoinPoint.position;
            coinTr.gameObject.SetActive(false);

            Vector3 unitVect = Vector3.down;

            Vector3 endVect = Match3Engine.Utils.Rotate2DVec(unitVect, Random.Range(0, 360)) * 3;


            Sequence coinSeq = DOTween.Sequence();

            Tween coinTween = TweenerUtils.MoveByParabolic3Points(coinTr.gameObject, coinTr.position, MonoSingleton<HUDController>.Instance.CoinsDestPoint.position, 0.8f, PathType.CatmullRom, PathMode.Full3D, 30f, true).SetEase(_curve2)
                .OnStart(() =>
                {
                    coinTr.gameObject.SetActive(true);
                    Match3Engine.AudioAssistant.Instance.Shot("CoinsAdd");
                });

            Sequence seq2 = DOTween.Sequence();
            // Scale pulse: up to 1.2x over 0.4 s and back over 0.4 s, joined to the 0.8 s flight.
            Tweener s1 = coinTr.DOScale(coinTr.localScale * 1.2f, 0.4f);
            Tweener s2 = coinTr.DOScale(coinTr.localScale, 0.4f);
            seq2.Append(s1);
            seq2.Append(s2);


            // Staggers the coins by 0.05 s each, so the tenth coin starts 0.45 s after the first.
            coinSeq.SetDelay((float)i / 20f);

            // Share of the reward carried by each coin: coins/10 above maxGems, otherwise 1, so
            // the last coin sets the full reward. For example, 20 coins give 2 per coin, and the
            // counter reads base+2, base+4, and so on up to base+20.
            float proportionGems = 0;

            if (_coinsCount < 0)
            {
                proportionGems = 1f;
            }
            else if (_coinsCount > maxGems)
            {
                proportionGems = (float)_coinsCount / maxGems;
            }
            else
            {
                proportionGems = _coinsCount > 0 ? 1 : 0;
            }

            int newValue = Mathf.RoundToInt((proportionGems) * (i + 1));

            coinSeq.Append(coinTween);
            coinSeq.Join(seq2);
            // Landing destroys the coin and writes the running total to the HUD coin counter.
            coinSeq.AppendCallback(() =>
            {
                Destroy(coinTr.gameObject);
                MonoSingleton<HUDController>.Instance.coinsCountTextElement.text = (prevValue + newValue).ToString();
            });

            // Holds the duration of the last coin sequence built, which becomes the key's start
            // delay.
            animEnd = Mathf.Max(coinSeq.Duration(true));
            // The coin is the sequence's target. Continue completes only sequences that have a
            // target set.
            coinSeq.SetTarget(coinTr);
            _startedTweens.Add(coinSeq);
        }

        // The key flies to the HUD only outside infinity mode, taking 1 s after that delay. It
        // then plays two sounds, refreshes the stars counter and destroys itself.
        if (LevelLoadController.Instance.SequenceMode !=LevelSequenceMod.InfinityMode)
        {

            GameObject newKey = Instantiate(KeyPrefab);
            Transform keyTransform = newKey.transform;
            keyTransform.position = KeyPoint.position;
            keyTransform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

            keyTransform.DOMove(MonoSingleton<HUDController>.Instance.KeysDestPoint.position, 1f).SetDelay(animEnd).OnComplete(() =>
            {
                Match3Engine.AudioAssistant.Instance.Shot("GetCoin");
                Match3Engine.AudioAssistant.Instance.Shot("GetCoin2");
                MonoSingleton<HUDController>.Instance.starsCounterTextElement.text = MonoSingleton<GameController>.Instance.GetStars().ToString();
                Destroy(newKey);
            });
        }

    }

    public override void CloseWindow()
    {
        base.CloseWindow();

        // Closes the special-event window opened in OpenWindow, if there is one, and clears it so
        // that a second close does nothing.
        if (_windowEventPart != null)
        {
            _windowEventPart.CloseWindow();
            _windowEventPart = null;
        }
    }

    public override void ReceiveUIEvents(UIEventsArgs args)
    {
        switch (args.eventType)
        {
            case UIEventType.SocialPostShared:
                ShareButton.SetActive(false);
                break;
        }
    }

    public void SetData(LevelFinishData lfd, int finishedLevel)
    {
        // The title depends on the sequence mode. Infinity mode shows no text with the infinity
        // icon, FUE mode shows a chapter-completed title, and other modes show the localized level
        // title with the level number.
        switch (LevelLoadController.Instance.SequenceMode)
        {
            case LevelSequenceMod.InfinityMode:
                infinityIcon.SetActive(true);
                LevelNum.text = string.Empty;
                break;
            case LevelSequenceMod.FUEMode:
                infinityIcon.SetActive(false);
                LevelNum.text = Language.Get("ChapterCompletedPopup.Title", "Common");
                break;
            default:
                infinityIcon.SetActive(false);
                LevelNum.text = string.Format(Language.Get("PopupTitle.Level", "Match3"), lfd.levelNum);
                break;
        }

        // The HUD shows the balance minus the reward so the flying coins can count it up. For
        // example, 150 held and 20 won shows 130.
        MonoSingleton<HUDController>.Instance.coinsCountTextElement.text = (MonoSingleton<GameController>.Instance.GetCoins() - lfd.coins).ToString();
        _coinsCount = lfd.coins;
        Bonus1Count.text = lfd.bonus1count.ToString();
        Bonus2Count.text = lfd.bonus3count.ToString();
        Bonus3Count.text = (lfd.bonus2count - lfd.bonus3count).ToString();
        CoinsCount.text = "+ " + lfd.coins.ToString();
    }

    public void ButtonContinueAction()
    {
        // Continue works at any point in the animation: the flag blocks the rest of the fade
        // chain, and the counters jump to the final balance and stars even while coins are still
        // flying.
        _stopAllAnimations = true;
        MonoSingleton<HUDController>.Instance.LockUpdateProgress(false);
        MonoSingleton<HUDController>.Instance.coinsCountTextElement.text  = MonoSingleton<GameController>.Instance.GetCoins().ToString();
        MonoSingleton<HUDController>.Instance.starsCounterTextElement.text = MonoSingleton<GameController>.Instance.GetStars().ToString();

        StopAllCoroutines();

        // Complete(true) fires each sequence's callbacks, so unfinished coins are destroyed and
        // their counter writes run at once.
        foreach (var seq in _startedTweens)
        {
            if (seq != null && seq.target != null)
            {
                seq.Complete(true);
            }
        }

        _startedTweens.Clear();

        CloseWindow();
        // The feedback window is queued to show once the garden loads.
        MonoSingleton<GameController>.Instance.AddActionOnGardenLoad(() => MonoSingleton<GameController>.Instance.UserFeedback.TryDisplayLevelFeedbackWindow());
        // The level's end: the events' level parts finish it in turn (the one reel show's spin), then the garden.
        EventManager.Instance.CallSequence<IMatch3TaskLogicHandler>(x => x.FinishLevel(), () =>
        {
            // When the finish sequence completes, a booster newly unlocked at the current level
            // opens its popup, whose callback then calls FinishInitLevel. Otherwise
            // FinishInitLevel runs directly.
            if (ResourceManager.GetGameSettings().IsNewBoosterUnlocked(MonoSingleton<GameController>.Instance.GetMatch3Level(), out BoosterType type))
            {
                SocialServices.OnBoosterUnlocked(type);
                UIMainController.Instance.GetWindow<UIBoosterUnlockedWindow>("BoosterUnlocked").SetData(type).OpenPopup(LoadGarden);
            }
            else
            {
                GameManager.Match3Module.CurrentMatch3Getter.FinishInitLevel();
            }
        });
    }

    private void LoadGarden(PopupCallbackParameters obj)
    {
        GameManager.Match3Module.CurrentMatch3Getter.FinishInitLevel();
    }

    public UIM3TournamentPanel GetM3TournamentPanel()
    {
        return _m3TournamentPanel;
    }
}
