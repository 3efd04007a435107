/*
 * Shows the event's rewards in a gift dialog and plays them out when the player accepts. OnOpen
 * spawns one UI item per reward under _rewardsRoot, hidden until the animator's open event fades
 * them in. The first accept opens a support dialog that supplies fly-to targets for each reward
 * type and triggers the gift animation. After a delay, each non-shop reward's icon flies to its
 * counter, with coins counting up as the icons land, while shop rewards are queued as post-actions
 * that Close runs after pausing the dialog queue. The event icon opens the event directly only in
 * "GardenScene"; elsewhere it checks the connection and queues a redirect dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace VD2020
{
    /// <summary>
    /// Two flags drive the dialog: idle before accept, animating while _isAnimPlaying is set, and
    /// played once the delay ends. Both the accept button and escape go through
    /// OnAcceptButtonClick.
    /// </summary>
    public class VDRewardDialog : BaseDialogEventDialog<VDEventItem>, IAnimatorEventHandler
    {
        [SerializeField]
        private TextSide _rewardTextSide = TextSide.Bottom;

        [SerializeField]
        private MinMaxValue _rewardTextSize = new MinMaxValue(30f, 70f);

        /// <summary>
        /// Folder inside the "base_ui" bundle that holds the reward prefabs. Each reward's UI
        /// prefab name is appended to it, as in "&lt;path&gt;/Name.prefab".
        /// </summary>
        [SerializeField]
        private string _defaultRewardPath = "Assets/Prefabs/Dialogs/RewardPrefabs";

        [SerializeField]
        private Transform _rewardsRoot;

        [SerializeField]
        private CanvasGroup _rewardsRootCG;

        [SerializeField]
        private Animator _giftAnim;

        [SerializeField]
        private string _giftAnimName;

        [SerializeField]
        private string _openAnimEventName = "open";

        [SerializeField]
        private GameObject _giftParticles;

        [SerializeField]
        private RectTransform _giftParticlesRoot;

        /// <summary>
        /// Seconds from triggering the gift animation to starting the flights and queuing the
        /// post-actions.
        /// </summary>
        [SerializeField]
        private float _rewardsAnimDelay = 2.5f;

        /// <summary>
        /// Multiplied into the grid cell size once for every shop reward spawned, so two shop
        /// rewards scale it twice.
        /// </summary>
        [SerializeField]
        private float _shopRewardScale = 3f;

        [SerializeField]
        private Vector3 _shopRewardOffset = new Vector3(0f, 100f, 0f);

        /// <summary>
        /// Taken from the third open parameter. It stays null when fewer than three parameters are
        /// given; then nothing is spawned and accept starts no animation.
        /// </summary>
        private List<BaseReward> _rewards;

        private bool _isAnimPlaying;

        private bool _isAnimPlayed;

        /// <summary>
        /// Filled only in the delayed accept step and run only inside Close.
        /// </summary>
        private List<Action> _postActions = new List<Action>();

        protected override void OnOpen(object[] param)
        {
            base.OnOpen(param);
            // param[2] must be an IEnumerable<BaseReward>. The copied list keeps its order, and
            // that order matches the spawned children by index.
            if (param != null && param.Length > 2)
            {
                this._rewards = ((IEnumerable<BaseReward>)param[2]).ToList<BaseReward>();
            }
            this.SpawnRewards();
            // Rewards stay invisible until OnAnimEvent fades this group in.
            this._rewardsRootCG.alpha = 0f;
        }

        private void SpawnRewards()
        {
            if (this._rewards != null && this._rewards.Count > 0)
            {
                for (int i = 0; i < this._rewards.Count; i++)
                {
                    BaseReward baseReward = this._rewards[i];
                    string text = string.Format(this._defaultRewardPath + "/{0}.prefab", baseReward.GetUIPrefabName());
                    GameObject bundleAsset;
                    // A reward whose prefab can't be loaded gets no child. The child count then
                    // differs from the reward count, and OnAcceptButtonClick skips the animation.
                    if ((bundleAsset = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAsset<GameObject>("base_ui", text, true)) != null)
                    {
                        UIRewardItem component = Object.Instantiate<GameObject>(bundleAsset, this._rewardsRoot, false).GetComponent<UIRewardItem>();
                        component.SetRewardByData(baseReward);
                        component.SetTextSide(this._rewardTextSide);
                        component.SetTextSize(this._rewardTextSize.min, this._rewardTextSize.max);
                        if (baseReward is ShopReward)
                        {
                            // Shop rewards enlarge every grid cell and move the whole root up by
                            // _shopRewardOffset, not only their own item.
                            this._rewardsRoot.GetComponent<GridLayoutGroup>().cellSize *= this._shopRewardScale;
                            this._rewardsRoot.localPosition += this._shopRewardOffset;
                        }
                    }
                }
            }
        }

        public override void OnAcceptButtonClick()
        {
            // Ignores presses while the animation runs; after it has played, a press closes the
            // dialog.
            if (!this._isAnimPlayed && !this._isAnimPlaying)
            {
                if (this._rewards != null && this._rewards.Count > 0)
                {
                    // The support dialog is opened first and then looked up by name, because its
                    // per-type end points are the targets for the flying icons.
                    ManagerLocator.Get<IDialogManager>().Open<RewardsAnimSupportDialog>("RewardsAnimSupportDialog", null, new object[]
                    {
                        new RewardsAnimSupportParams
                        {
                            rewardsList = new RewardsList(this._rewards)
                        }
                    });
                    RewardsAnimSupportDialog uiRewardsSupportDialog = ManagerLocator.Get<IDialogManager>().GetDialogByName<RewardsAnimSupportDialog>("RewardsAnimSupportDialog");
                    // Without the support dialog there are no targets, so the dialog closes at
                    // once with no post-actions queued.
                    if (uiRewardsSupportDialog == null)
                    {
                        this.Close();
                        return;
                    }
                    // Reward i is paired with child i of _rewardsRoot. The animation runs only
                    // when every reward spawned a child.
                    if (this._rewards.Count == this._rewardsRoot.childCount)
                    {
                        this._isAnimPlaying = true;
                        this.PlayGiftOpenAnim();
                        // After _rewardsAnimDelay the flags flip, so from then on a press or
                        // escape closes the dialog.
                        InvokeHelper.Invoke((Action)delegate
                        {
                            this._isAnimPlaying = false;
                            this._isAnimPlayed = true;
                            for (int i = 0; i < this._rewards.Count; i++)
                            {
                                BaseReward reward = this._rewards[i];
                                // A shop reward adds its DoPostAction and then its building
                                // animation, in that order. Both wait for Close.
                                if (reward is ShopReward)
                                {
                                    this._postActions.Add(new Action(reward.DoPostAction));
                                    Action shopPostAction = delegate()
                                    {
                                        this.PlayBuildingAnim(reward as ShopReward);
                                    };
                                    this._postActions.Add(shopPostAction);
                                }
                                else
                                {
                                    RectTransform rectTransform = this._rewardsRoot.GetChild(i).GetComponent<RectTransform>();
                                    RectTransform rectTransform2;
                                    // The target is the counter point that the support dialog
                                    // provides for this reward type.
                                    RewardAnimSupport rewardAnimSupportByType = uiRewardsSupportDialog.GetRewardAnimSupportByType(reward.GetRewardType());
                                    rectTransform2 = rewardAnimSupportByType.endAnimPoint;
                                    if (!(rectTransform == null) && rectTransform2 != null)
                                    {
                                        UIFlyingAnimParams bezierTemplateFlyingParams = RewardAnimController.Instance.GetBezierTemplateFlyingParams(reward, rectTransform.position, rectTransform2.position, RewardAnimController.Instance.GetDefaultFlyingSettings(reward.GetRewardType()));
                                        this.MakeCustomAcitonToReward(bezierTemplateFlyingParams, reward);
                                        // Every flight subscribes Close to its finish, so
                                        // finishing flights close the dialog and the support
                                        // dialog.
                                        bezierTemplateFlyingParams.onFlyingFinished += new Action(this.Close);
                                        RewardAnimController.Instance.PlayRewardAnimation(bezierTemplateFlyingParams);
                                    }
                                }
                            }
                        }, this._rewardsAnimDelay);
                    }
                    else
                    {
                        this.Close();
                    }
                }
            }
            else if (this._isAnimPlayed && this.IsOpened)
            {
                // A press after the animation has played closes the dialog.
                this.Close();
            }
        }

        private void PlayGiftOpenAnim()
        {
            // The trigger name comes from the inspector; the animator later reports
            // _openAnimEventName through OnAnimEvent.
            this._giftAnim.SetTrigger(this._giftAnimName);
        }

        public void OnAnimEvent(string eventName)
        {
            // Only the configured open event spawns particles under _giftParticlesRoot and fades
            // the rewards in over 0.5 seconds.
            if(eventName.Equals(this._openAnimEventName))
            {
                Object.Instantiate<GameObject>(this._giftParticles, this._giftParticlesRoot);
                this._rewardsRootCG.DOFade(1f, 0.5f);
            }
        }

        /// <summary>
        /// Adjusts the flight per reward type: boosters fly their own UI prefab, coins update the
        /// counter as icons land, and shop items run their post-action when the flight ends.
        /// </summary>
        private void MakeCustomAcitonToReward(UIFlyingAnimParams animParams, BaseReward reward)
        {
            RewardType rewardType = animParams.rewardType;
            switch (rewardType)
            {
                case RewardType.BoosterBroom:
                case RewardType.BoosterDoubleIcecream:
                case RewardType.BoosterMixAndDouble:
                case RewardType.BoosterTripleAndDouble:
                case RewardType.BoosterSwap:
                case RewardType.BoosterIcecreamBox:
                case RewardType.BoosterDeprecated:
                    {
                        string text = string.Format(_defaultRewardPath + "/{0}.prefab", reward.GetUIPrefabName());
                        animParams.spawnPrefab = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAsset<GameObject>
                        (
                            "base_ui",
                            text,
                            true
                        );
                        break;
                    }

                case RewardType.Coins:
                    // The stored balance already includes the reward. With a balance of 500 and a
                    // reward of 100, the counter first shows 400, and each landing element shows
                    // 400 plus the value it reports.
                    int prevValue = GameManager.Managers.CurrencyGetter.GetCurrency(CrossCurrency.Coins) - reward.GetAmount();
                    this.UpdateUICoins(prevValue);
                    animParams.onElementFlyingFinished = x =>
                    {
                        this.UpdateUICoins(prevValue + x);
                    };
                    break;
                case RewardType.ShopItem:
                    animParams.onFlyingFinished += new Action(reward.DoPostAction);
                    break;
            }
        }

        /// <summary>
        /// Sends the shown coin amount to all active windows as a CoinsUpdated event.
        /// </summary>
        private void UpdateUICoins(int amount)
        {
            UIEventsValueChangedArgs args = new UIEventsValueChangedArgs
            {
                eventType = UIEventType.CoinsUpdated,
                NewValue = amount
            };

            MonoSingleton<UIMainController>.Instance.NotifyActiveWindows(args);
        }

        /// <summary>
        /// Closes the support dialog first, then this dialog, then runs any shop post-actions.
        /// </summary>
        public override void Close()
        {
            if (this.IsOpened)
            {
                RewardsAnimSupportDialog dialogByName = ManagerLocator.Get<IDialogManager>().GetDialogByName<RewardsAnimSupportDialog>("RewardsAnimSupportDialog");
                if (dialogByName != null)
                {
                    dialogByName.Close();
                }
                if (this._postActions != null && this._postActions.Count > 0)
                {
                    // The dialog queue stays paused while post-actions run, so queued dialogs
                    // don't open over the building animation. The listener added to OnWindowClosed
                    // unpauses it.
                    ManagerLocator.Get<IDialogManager>().StopShowQueue = true;
                    this.OnWindowClosed.AddListener(delegate
                    {
                        ManagerLocator.Get<IDialogManager>().StopShowQueue = false;
                    });
                    base.Close();                    
                    // Post-actions run only after base.Close, so DoPostAction and the delayed
                    // building unlock happen with this dialog closing.
                    for (int i = 0; i < this._postActions.Count; i++)
                    {
                        this._postActions[i].Invoke();
                    }
                }
                else
                {
                    base.Close();
                }
            }
        }

        /// <summary>
        /// Escape behaves like accept: it starts the animation first, and closes the dialog only
        /// once the animation has played.
        /// </summary>
        public override void TryCloseWindowByEscapeButton()
        {
            this.OnAcceptButtonClick();
        }

        /// <summary>
        /// Finds the shop element by id and the building by that element's name; if either is
        /// missing, nothing happens. After 0.2 seconds the building becomes customizable, with the
        /// element's skin or, when SkinId is empty, the default overload.
        /// </summary>
        private void PlayBuildingAnim(ShopReward shopRewardData)
        {
            ShopElement shopElementById = GameController.Instance.MagicBox.GetShopElementById(shopRewardData.ShopItemId);
            if(shopElementById != null)
            {
                Building buildingByName = GameController.Instance.Locations.GetBuildingByName(shopElementById.Data.elementName);
                if(buildingByName != null)
                {
                    string skinName = shopElementById.Data.SkinId;
                    float delay = 0.2f;

                    if (string.IsNullOrEmpty(skinName))
                    {
                        InvokeHelper.Invoke(() => buildingByName.MakeCustomizeable(), delay);
                    }
                    else
                    {
                        InvokeHelper.Invoke(delegate()
                        {
                            buildingByName.MakeCustomizeable(skinName);
                        },
                        delay);
                    }
                }
            }
        }
    }
    /// <summary>
    /// An event icon that redirects players to the right scene, checks the connection first, and
    /// can show points flying onto the icon.
    /// </summary>
    public class UIVDIconElement : UISpecialEventIcon
    {
        [SerializeField]
        private GameObject _flyTextPrefab;

        [SerializeField]
        private GameObject _modificatorView;

        protected override void UpdateTimerText()
        {
            base.UpdateTimerText();
            // Each timer refresh also checks for newly added points to show.
            this.TryPlayAddedPointsAnim();
        }

        public void Init(IconPart iconPart)
        {
            base.Init(iconPart);
            // iconPart.EventItem is expected to be a VDEventItem. The modificator view is shown
            // only while its current modificator is active.
            if (this._modificatorView != null)
            {
                VDEventItem v = iconPart.EventItem as VDEventItem;
                this._modificatorView.gameObject.SetActive(v.CurrentModificator.IsModificatorActive());
            }
        }

        public override void OnButtonClick()
        {
            UIGameWindow mainUIDialog = MonoSingleton<UIMainController>.Instance.MainUIDialog;
            // Outside "GardenScene" the event can't open directly, so the click leads to a
            // redirect instead.
            if (!GameManager.SceneModule.CurrentScene.Equals("GardenScene"))
            {
                if (!this.CheckInternet("EventIcon"))
                {
                    return;
                }
                // The redirect carries the base click as its callback, so the event opens from the
                // redirect.
                EventRedirectToScene redirectToSceneParams = new EventRedirectToScene(delegate
                {
                    base.OnButtonClick();
                }, true);
                string eventIsNotAvailableMessage = Language.Get("Island.Event.Is.Not.Available.On.Scene", "Common");
                // Queued rather than opened at once; closing it reports IslandEventIconClose to
                // analytics.
                ManagerLocator.Get<IDialogManager>().OpenInQueue<BaseDialog>("RedirectToSceneDialog", delegate(PopupCallbackParameters pcp)
                {
                    EventManager.Instance.Call<IIslandAnalytics>(delegate(IIslandAnalytics x)
                    {
                        x.IslandEventIconClose();
                    });
                }, new object[]
                {
                    redirectToSceneParams,
                    eventIsNotAvailableMessage
                });
            }
            else
            {
                base.OnButtonClick();
            }
        }

        private bool CheckInternet(string button_id)
        {
            // The player counts as offline if either the game server or the device reports no
            // connection. Then the no-connection dialog opens, the popup is logged with the button
            // id, and the click stops.
            if (!GameServer.Instance.IsOnline() || Application.internetReachability == NetworkReachability.NotReachable)
            {
                ManagerLocator.Get<IDialogManager>().GetDialog<IslandNoConnectionDialog>("IslandNoConnectionDialog").Open(null, new object[0]);
                EventManager.Instance.Call<IIslandAnalytics>(delegate(IIslandAnalytics x)
                {
                    x.OnIslandInternetPopUp("UIRoot", button_id);
                });
                return false;
            }
            return true;
        }

        /// <summary>
        /// The fly text starts half a unit above the icon and lands on it. The text is written into
        /// the prefab before the animation spawns it, so the spawned copy shows the sign and
        /// amount.
        /// </summary>
        private void TryPlayAddedPointsAnim()
        {
            int lastAddedPoints = this.GetLastAddedPoints();
            if (lastAddedPoints > 0 && this._flyTextPrefab != null)
            {
                Vector3 localScale = MonoSingleton<UIMainController>.Instance.GetUICanvas().GetComponent<RectTransform>().localScale;
                RectTransform component = base.GetComponent<RectTransform>();
                UIFlyingAnimParams animParams = new UIFlyingAnimParams
                {
                    startPoint = component.position + new Vector3(0f, 0.5f, 0f),
                    endPoint = component.position,
                    flyingAnimType = FlyingElementAnimType.tPointsAdded,
                    spawnPrefab = this._flyTextPrefab
                };
                // Points above zero show as "+N", as in "+15" for 15.
                string addSign = (lastAddedPoints >= 0) ? "+" : "-";
                int absValue = Mathf.Abs(lastAddedPoints);
                this._flyTextPrefab.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = $"{addSign}{absValue.ToString()}";
                MonoSingleton<RewardAnimController>.Instance.PlayRewardAnimation(animParams);
            }
        }

        private int GetLastAddedPoints()
        {
            return 0;
        }
    }
}
