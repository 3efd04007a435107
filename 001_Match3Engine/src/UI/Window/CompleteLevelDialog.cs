/*
 * Shows the level-complete screen. OnOpen closes two other dialogs if they are open, opens a
 * special event window for levels that aren't event levels, prepares the HUD, and fills in the
 * texts from the LevelFinishData in param[0]. Once the window is open, it plays the win sound,
 * runs particle and fade effects, then flies coins from CoinPoint to the HUD counter. The counter
 * starts from the total before the reward and rises as coins land. ButtonContinueAction restores
 * the real totals, closes the window and runs the level-finish handlers. The _isWindowClosing flag
 * stops any delayed step once closing has begun.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using Match3Engine;
using System;

namespace UI.Window
{
    public class CompleteLevelDialog : BaseDialog
    {
        /// <summary>
        /// A write-only alias that assigns to LevelNum.
        /// </summary>
        public TMPro.TMP_Text LevelText
        {
            set
            {
                LevelNum = value;
            }
        }

        public TMPro.TMP_Text LevelNum;

        public TMPro.TMP_Text CoinsCount;
        public RectTransform CoinPoint;
        public RectTransform CoinPrefab;

        public GameObject ShareButton;
        public GameObject infinityIcon;

        /// <summary>
        /// The coins awarded for the level. SetTextIntoData sets it, and the coin flight uses it.
        /// </summary>
        int _coinsCount = 0;

        /// <summary>
        /// Cleared in OnOpen and set only by ButtonContinueAction. Delayed callbacks check it
        /// before they act.
        /// </summary>
        private bool _isWindowClosing;
        /// <summary>
        /// Set only for levels that aren't event levels. Close closes it and clears it.
        /// </summary>
        private WindowEventPart _windowEventPart;
        [SerializeField] private CanvasGroup _group4;
        [SerializeField] private ParticleSystem[] _group4Particle;

        /// <summary>
        /// Lookups expect one entry for the current match-3 type and one for Match3Type.Default.
        /// </summary>
        public System.Collections.Generic.List<EntityForDraw> ComponentsFroFly;
        public Events Event;
        public CompleteLevelAnimationQueue AnimationQueue;
        private LevelFinishData _levelData;

        [SerializeField] public GameObject _subscriptonItem;

        protected override void OnOpen(params object[] param)
        {
            var popup = ManagerLocator.Get<IDialogManager>().GetDialogByName<BaseDialog>("Match3FUEAnimationDialog");
            if (popup != null)
                popup.Close();

            popup = ManagerLocator.Get<IDialogManager>().GetDialogByName<BaseDialog>("BuyBoosterDialog");
            if (popup != null)
                popup.Close();
            
            Event.OnCreateWindow.Invoke();

            // Event levels don't open a special event window.
            var currenttype = LevelLoadController.Match3Type == Match3Type.Event;
            if (currenttype == false)
            {
                _windowEventPart = MonoSingleton<GameController>.Instance.SpecialEvents
                    .TryShowSpecialEventWindow(new UISpecialEventParams()
                    {
                        invokerKey = nameId,
                        changed = true
                    });
            }
            _isWindowClosing = false;
            var hud = MonoSingleton<LevelLoadController>.Instance.HUDGetter;
            hud.HideHUD();
            hud.ShowInventory();
            hud.ShowAlice(true, false);
            hud.DisableButtons();

            // param[0] must be a LevelFinishData and param[1] a boxed int; otherwise the casts
            // throw.
            LevelFinishData levelData = (LevelFinishData) param[0];
            int finishedLevel = (int) param[1];
            EventManager.Instance.CallFirst<ICoinsAnimation>(x => x.Init(levelData));
            SetData(levelData, finishedLevel);
            OnWindowStateChanged();
        }

        public override void Close()
        {
            // Killing the coin animation first keeps its callbacks from running after the window
            // has closed.
            MonoSingleton<RewardAnimController>.Instance.KillRewardAnimation();

            base.Close();
            if (_windowEventPart != null)
            {
                _windowEventPart.CloseWindow();
                _windowEventPart = null;
            }
        }

        private void OnDestroy()
        {
            // The HasInstance check skips the call when no reward animation controller exists
            // during teardown.
            if (MonoSingleton<RewardAnimController>.HasInstance)
            {
                MonoSingleton<RewardAnimController>.Instance.KillRewardAnimation();
            }
        }

        public override void TryCloseWindowByEscapeButton()
        {
            if (_isWindowClosing)
            {
                return;
            }

            // Escape acts as the continue button and is ignored once closing has started.
            ButtonContinueAction();
        }

        public override void OnWindowStateChanged()
        {
            base.OnWindowStateChanged();
            if (IsOpened)
            {
                if (MonoSingleton<AudioManager>.HasInstance)
                {
                    MonoSingleton<AudioManager>.Instance.PlayDefaultUISound(AudioClipType.GirlWin);
                }

                var type = GameManager.Match3Module.Match3Manager.GetMatch3Type();
                var data = ComponentsFroFly.Find(x => x.Type == GameManager.Match3Module.Match3Manager.GetMatch3Type());
                // The entry for the current type's key element is given to the match-3 getter, if
                // it has one.
                GameObject go = data.Element;

                if (go != null)
                {
                    GameManager.Match3Module.CurrentMatch3Getter.InitKey(go);
                }

                EventManager.Instance.CallFirst<ICoinsAnimation>(x => x.OnDrawView(_subscriptonItem));

                PlayFinishComponents();
            }
        }

        private void PlayFinishComponents()
        {
            var targetFade = _group4;

            foreach (var ps in _group4Particle)
            {
                ps.Play();
            }

            // Coins start 0.5 seconds after a 0.5 second fade, but only if the window isn't
            // closing by then.
            targetFade.DOFade(1f, 0.5f).OnComplete(() =>
            {
                if (!_isWindowClosing)
                {
                    InvokeHelper.Invoke(PlayFlyCoins, 0.5f, false);
                }
            });
        }

        public void PlayFlyCoins()
        {
            if (_isWindowClosing)
            {
                return;
            }

            var hud = MonoSingleton<LevelLoadController>.Instance.HUDGetter;
            EventManager.Instance.Call<ICoinsAnimation>(x => x.OnCoinsInit( _subscriptonItem, ComponentsFroFly));

            // The stored currency already includes the reward, so the counter starts below it.
            // With 1200 coins and a reward of 50, it starts at 1150.
            int prevValue = GameManager.Managers.CurrencyGetter.GetCurrency(CrossCurrency.Coins) - _coinsCount;
            UpdateUICoins(prevValue);

            Vector3 destination = hud.CoinsDestPoint.position;
            Vector3 source = CoinPoint.position;

            // The z value is copied from the source so the flight path stays in one depth plane.
            destination.z = source.z;
            var data = ComponentsFroFly.Find(x => x.Type == GameManager.Match3Module.Match3Manager.GetMatch3Type()).Component;
            var flyParams = MonoSingleton<RewardAnimController>.Instance.GetBezierTemplateFlyingParams(new CoinsReward(_coinsCount), CoinPoint.position, destination, "M3CompleteLevelCoins");
            flyParams.spawnPrefab = CoinPrefab.gameObject;
            flyParams.onElementFlyingFinished = (x) =>
            {
                // Each finished element sets the counter to the starting value plus the amount the
                // callback reports.
                UpdateUICoins(prevValue + x);
            };

            // When the whole flight ends, the current type's spawn settings go to InitCurrency,
            // unless closing has started.
            flyParams.onFlyingFinished = () =>
            {
                if (data != null)
                {
                    if (!_isWindowClosing)
                    {
                        GameManager.Match3Module.CurrentMatch3Getter.InitCurrency(0f, data);
                    }
                }
            };

            MonoSingleton<RewardAnimController>.Instance.PlayRewardAnimation(flyParams);
        }

        /// <summary>
        /// This notifies the active windows through a CoinsUpdated event; it doesn't write any text
        /// itself.
        /// </summary>
        private void UpdateUICoins(int amount)
        {
            var uIMainController = UIMainController.Instance;
            UIEventsValueChangedArgs args = new UIEventsValueChangedArgs();
            args.eventType = UIEventType.CoinsUpdated;
            args.NewValue = amount;
            uIMainController.NotifyActiveWindows(args);
        }

        public override void ReceiveUIEvents(UIEventsArgs args)
        {
            switch (args.eventType)
            {
                case UIEventType.SocialPostShared:
                    // The share button hides once a post has been shared.
                    ShareButton.SetActive(false);
                    break;
                default:
                    break;
            }
        }

        public void SetData(LevelFinishData lfd, int finishedLevel)
        {
            _levelData = lfd;
            GameManager.Match3Module.CurrentMatch3Getter.InitView(infinityIcon, LevelNum, lfd.levelNum);

            SetTextIntoData(lfd);

            var data = ComponentsFroFly.Find(x => x.Type == Match3Type.Default);
            // The Default entry's element is shown only when the level awarded keys.
            data.Element.SetActive(lfd.addKeys > 0);
        }

        private void SetTextIntoData(LevelFinishData lfd)
        {
            var hud = MonoSingleton<LevelLoadController>.Instance.HUDGetter;
            // The HUD shows totals minus this level's reward, so the flying coins and keys appear
            // to add it back. With 1200 coins and a reward of 50, it shows "1150".
            hud.coinsCountTextElement.text = (GameManager.Managers.CurrencyGetter.GetCurrency(CrossCurrency.Coins) - lfd.coins).ToString();
            hud.starsCounterTextElement.text = string.Format("{0}", GameManager.Managers.CurrencyGetter.GetCurrency(CrossCurrency.Keys) - lfd.addKeys);

            _coinsCount = lfd.coins;
            CoinsCount.text = "+ " + lfd.coins.ToString();
        }

        public void ButtonContinueAction()
        {
            // The guard makes repeated clicks or escape presses run this only once.
            if (_isWindowClosing)
            {
                return;
            }

            _isWindowClosing = true;
            var hud = MonoSingleton<LevelLoadController>.Instance.HUDGetter;
            hud.LockUpdateProgress(false);
            // The true totals are written back, because the coin animation may not have finished.
            hud.coinsCountTextElement.text = GameManager.Managers.CurrencyGetter.GetCurrency(CrossCurrency.Coins).ToString();
            hud.starsCounterTextElement.text = MonoSingleton<GameController>.Instance.GetStars().ToString();
            StopAllCoroutines();
            Close();
            // After closing, FinishLevel runs on the IMatch3TaskLogicHandler listeners through
            // CallSequence, with FinishInitLevel as the second argument.
            EventManager.Instance.CallSequence<IMatch3TaskLogicHandler>(x => x.FinishLevel(), GameManager.Match3Module.CurrentMatch3Getter.FinishInitLevel);
        }
    }

    /// <summary>
    /// Inspector-wired callbacks. OnOpen invokes OnCreateWindow before it sets anything up.
    /// </summary>
    [System.Serializable]
    public class Events
    {
        public UnityEvent OnCreateWindow;
        public UnityEvent OnOpenWindow;
    }

    /// <summary>
    /// Pairs a match-3 type with the element and the spawn settings used for that type's key and
    /// currency effects.
    /// </summary>
    [System.Serializable]
    public class EntityForDraw
    {
        public Match3Type Type;
        public GameObject Element;
        public SpaunSettings Component;
    }

    /// <summary>
    /// Spawn settings passed to InitCurrency when the coin flight ends.
    /// </summary>
    [System.Serializable]
    public class SpaunSettings
    {
        public Transform TargetToFly;
        public GameObject CurrentGO;
    }
}
