/*
 * Displays the level-complete reward and animates coins flying from the window into the HUD coin
 * counter. SetData stores the reward and rolls the HUD text back to the pre-reward total. Once the
 * window reaches Opened, a fade finishes and PlyFlyCoins spawns up to ten coins whose callbacks
 * step that text back up. ButtonContinueAction, also used for Escape, raises _stopAllAnimations,
 * completes every sequence in _startedTweens, writes the final HUD values and closes.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Match3Engine;
using TMPro;
using UI.Window.OSdsd;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Window = UI.Window;

namespace UI.Window.OSdsd
{
    public class UICompleteLevelWindow : UIBaseWindow
    {
        public TMP_Text LevelNum;
        public TMP_Text LevelText { set { LevelNum = value; } }
        public TMP_Text CoinsCount;
        public RectTransform CoinPoint;
        public RectTransform CoinPrefab;
        public GameObject ShareButton;
        public GameObject infinityIcon;

        /// <summary>
        /// Coin reward set by SetData; drives both the number of flying coins and each coin's HUD
        /// step.
        /// </summary>
        private int _coinsCount;
        /// <summary>
        /// Reset to false on open and set true by ButtonContinueAction, so a fade that completes
        /// after Continue does not start the coin flight.
        /// </summary>
        private bool _stopAllAnimations;
        private List<Sequence> _startedTweens = new List<Sequence>();

        private WindowEventPart _windowEventPart;
        /// <summary>
        /// These five fields are overwritten on each coin iteration, so they refer only to the most
        /// recently spawned coin's tweens.
        /// </summary>
        private Tween tween2;
        private Tween tween2_1;
        private Tween tween2_2;
        private Sequence mySequence;
        private Sequence scaleSeq;

        [SerializeField] private GameObject _complexityStarElement;
        [SerializeField] private CanvasGroup _group4;
        [SerializeField] private ParticleSystem _group4Particle;
        [SerializeField] private AnimationCurve _curve1;
        [SerializeField] private AnimationCurve _curve2;

        [SerializeField] private UIM3TournamentPanel _m3TournamentPanel;

        /// <summary>
        /// Looked up by the current Match3Type; Find returns null when no entry matches, so reading
        /// Element or Component then throws.
        /// </summary>
        public List<EntityForDraw> ComponentsFroFly;
        public Events Events;

        protected override void CreateWindow()
        {
            base.CreateWindow();
            Events.OnCreateWindow.Invoke();
        }
        

        public override void OpenWindow()
        {
            base.OpenWindow();
            Events.OnOpenWindow.Invoke();
            // The returned part is kept so CloseWindow can close it, and whether it is non-null is
            // passed as ShowAlice's second argument.
            _windowEventPart = GameController.Instance.SpecialEvents.TryShowSpecialEventWindow(new UISpecialEventParams() { invokerKey = nameId, changed = true});
            _stopAllAnimations = false;
            ManagerLocator.Get<IDialogManager>().GetStaticDialog<HUDController>("HUDController").HideHUD();
            ManagerLocator.Get<IDialogManager>().GetStaticDialog<HUDController>("HUDController").ShowInventory();
            ManagerLocator.Get<IDialogManager>().GetStaticDialog<HUDController>("HUDController").ShowAlice(true, _windowEventPart != null);
                
            ManagerLocator.Get<IDialogManager>().GetStaticDialog<HUDController>("HUDController").DisableButtons();

            int levelId = GameController.Instance.CurrentMatch3Getter.GetMatch3Level();
            levelId = levelId - 1;
            // Complexity is read for the level before the one GetMatch3Level reports; the star
            // element shows only for complexity above zero.
            int levelComplexity = LevelLoadController.Instance.GetLevelСomplexity(levelId);
            if (levelComplexity > 0)
            {
                _complexityStarElement.SetActive(0 < levelComplexity);
            }
            else
            {
                _complexityStarElement.SetActive(false);
            }
        }

        /// <summary>
        /// Forces a tween to its end, firing callbacks, but only when it exists and has a target.
        /// </summary>
        private void CompleteTweeners(Tween tween)
        {
            if (tween != null && tween.target != null)
            {
                tween.Complete(true);
            }
        }

        /// <summary>
        /// Kills the sequence without completing it, so its appended callbacks, such as coin
        /// destruction and HUD updates, do not run.
        /// </summary>
        private void CompleteSequence(Sequence sequence)
        {
            if (sequence != null)
            {
                sequence.Kill(false);
                sequence = null;
            }
        }

        private void CleanTweeners()
        {
            CompleteTweeners(tween2);
            CompleteTweeners(tween2_1);
            CompleteTweeners(tween2_2);

            CompleteSequence(mySequence);
            CompleteSequence(scaleSeq);
        }

        public override void CloseWindow()
        {
            base.CloseWindow();
            
            if (_windowEventPart != null)
            {
                _windowEventPart.CloseWindow();
                _windowEventPart = null;
            }
            
            CleanTweeners();
        }

        private void OnDestroy()
        {
            CleanTweeners();
        }

        public override void TryCloseWindowByEscapeButton()
        {
            ButtonContinueAction();
        }


        public override void OnWindowStateChanged()
        {
            base.OnWindowStateChanged();

            if (CurrentState == WindowState.Opened)
            {
                if (AudioManager.HasInstance)
                    AudioManager.Instance.PlayDefaultUISound(AudioClipType.GirlWin);

                var currentComp = ComponentsFroFly.Find(x => x.Type == GameController.Instance.Match3ManagerGetter.GetMatch3Type()).Element;
                if (currentComp != null)
                    GameController.Instance.CurrentMatch3Getter.InitKey(currentComp);
                
                PlayFinishComponents();
            }
        }

        private void PlayFinishComponents()
        {
            _group4Particle.Play();
            // Coins fly only after the 0.5 second fade finishes, and only if Continue has not been
            // pressed in the meantime.
            _group4.DOFade(1f, 0.5f).OnComplete(delegate ()
            {
                if (!_stopAllAnimations)
                {
                    _m3TournamentPanel.ShowPanel(false, true);
                    PlyFlyCoins();
                }
            });
        }
        
        private const int MAX_SPAWNED_COUNT = 10;
        public void PlyFlyCoins()
        {
            int maxSpawnedCount = MAX_SPAWNED_COUNT;
            // With min equal to the value only the upper bound applies, giving min(_coinsCount,
            // 10): 25 coins fly 10, 4 coins fly 4, and zero or a negative reward spawns no coins.
            int flyCount = Mathf.Clamp(_coinsCount, _coinsCount, maxSpawnedCount);
            RectTransform rootForCoins = ManagerLocator.Get<IDialogManager>().GetStaticDialog<HUDController>("HUDController").AnimController.GetComponent<RectTransform>();
            // Currency already includes the reward, so subtracting it gives the starting value the
            // coin callbacks count up from.
            int prev = GameController.Instance.CurrencyGetter.GetCurrency(CrossCurrency.Coins) - _coinsCount;

            float timeOfCoinsAnim = 0;
            // The cap is passed as the first argument and flyCount as the second, so DoSomeAnimate
            // spawns flyCount coins and divides the reward by the cap.
            timeOfCoinsAnim = DoSomeAnimate(maxSpawnedCount, flyCount, rootForCoins, prev, timeOfCoinsAnim);

            var settings = ComponentsFroFly.Find(x => x.Type == GameController.Instance.Match3ManagerGetter.GetMatch3Type()).Component;
            if (settings == null)
            return;
        }

        /// <summary>
        /// Builds one independent sequence per coin: a delayed parabolic move with a joined scale
        /// pulse, ending in a callback that destroys the coin and writes an intermediate total to
        /// the HUD.
        /// </summary>
        private float DoSomeAnimate(int flyCount, int maxSpawnedCount, RectTransform rootForCoins,
            int prevValue, float timeOfCoinsAnim)
        {
            for (int i = 0; i < maxSpawnedCount; i++)
            {
                var coinTr = Instantiate(CoinPrefab, rootForCoins, false);
                coinTr.position = CoinPoint.position;
                coinTr.gameObject.SetActive(false);
                mySequence = DOTween.Sequence();
                tween2 = TweenerUtils.MoveByParabolic3Points(coinTr.gameObject,
                    coinTr.position,
                    ManagerLocator.Get<IDialogManager>().GetStaticDialog<HUDController>("HUDController").CoinsDestPoint.position, 0.8f, PathType.CatmullRom,
                    PathMode.Full3D, 30, true)
                    .SetEase(_curve2).OnStart(() =>
                    {
                        coinTr.gameObject.SetActive(true);
                        Match3Engine.AudioAssistant.Instance.Shot("CoinsAdd");
                    });

                scaleSeq = DOTween.Sequence();
                // Scale pulse to 1.2x and back over 0.8 seconds, joined below so it plays
                // alongside the move rather than after it.
                tween2_1 = coinTr.DOScale(coinTr.localScale * 1.2f, 0.4f);
                tween2_2 = coinTr.DOScale(coinTr.localScale, 0.4f);
                scaleSeq.Append(tween2_1);
                scaleSeq.Append(tween2_2);

                // Staggers the coins by 0.05 seconds each; the tenth starts 0.45 seconds after the
                // first.
                mySequence.SetDelay(i / 20f);

                float lerpValue = 0f;
                // lerpValue is the coins represented per flying coin. With 30 coins and a divisor
                // of 10 it is 3, so coin i shows prev + 3*(i+1) and the last shows prev + 30; with
                // 4 coins it is 1, counting prev+1 to prev+4.
                if (_coinsCount < 0)
                {
                    lerpValue = 1f;
                }
                else if (_coinsCount > flyCount)
                {
                    lerpValue = (float) _coinsCount / (float) flyCount;
                }
                else if (_coinsCount > 0)
                {
                    lerpValue = 1;
                }
                else
                {
                    lerpValue = 0;
                }

                int newValue = Mathf.RoundToInt(lerpValue * (i + 1));

                mySequence.Append(tween2);
                mySequence.Join(scaleSeq);
                // The captured prevValue and newValue make each callback write a fixed total, so
                // the HUD ends at prevValue plus the full reward when the last coin lands.
                mySequence.AppendCallback(() =>
                {
                    Destroy(coinTr.gameObject);
                    ManagerLocator.Get<IDialogManager>().GetStaticDialog<HUDController>("HUDController").coinsCountTextElement.text =
                        (prevValue + newValue).ToString();
                });
                timeOfCoinsAnim = Mathf.Max(mySequence.Duration());

                mySequence.SetTarget(coinTr);
                _startedTweens.Add(mySequence);
            }

            return timeOfCoinsAnim;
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
            GameController.Instance.CurrentMatch3Getter.InitView(infinityIcon, LevelNum, lfd.levelNum);
            SetTextIntoData(lfd);
        }

        private void SetTextIntoData(LevelFinishData lfd)
        {
            ManagerLocator.Get<IDialogManager>().GetStaticDialog<HUDController>("HUDController").coinsCountTextElement.text = (GameController.Instance.CurrencyGetter.GetCurrency(CrossCurrency.Coins) - lfd.coins).ToString();
            _coinsCount = lfd.coins;
            CoinsCount.text = "+ " + lfd.coins.ToString();
        }

        public void ButtonContinueAction()
        {
            _stopAllAnimations = true;
            
            ManagerLocator.Get<IDialogManager>().GetStaticDialog<HUDController>("HUDController").LockUpdateProgress(false);
            // Final values are written directly, covering any coins whose callbacks never ran.
            ManagerLocator.Get<IDialogManager>().GetStaticDialog<HUDController>("HUDController").coinsCountTextElement.text =
                GameController.Instance.CurrencyGetter.GetCurrency(CrossCurrency.Coins).ToString();
            ManagerLocator.Get<IDialogManager>().GetStaticDialog<HUDController>("HUDController").starsCounterTextElement.text = GameController.Instance.GetStars().ToString();
            StopAllCoroutines();
            foreach (var item in _startedTweens)
            {
                if (item != null && item.target != null)
                {
                    // Completing with callbacks destroys each coin still in flight and runs its
                    // HUD update.
                    item.Complete(true);
                }
            }
            _startedTweens.Clear();
            CloseWindow();
            GameController.Instance.CurrentMatch3Getter.FinishInitLevel();
        }

        public UIM3TournamentPanel GetM3TournamentPanel()
        {
            return _m3TournamentPanel;
        }
    }

    
    /// <summary>
    /// Per-match3-type entry pairing the element passed to InitKey with the settings read after the
    /// coin flight.
    /// </summary>
    [Serializable]
    public class EntityForDraw
    {
        public Match3Type Type;
        public GameObject Element;
        public SpaunSettings Component;
    }
    [Serializable]
    public class SpaunSettings
    {
        public Transform TargetToFly;
        public GameObject CurrentGO;
    }

    [Serializable]
    public class Events
    {
        public UnityEvent OnCreateWindow;
        public UnityEvent OnOpenWindow;
    }

}
