/*
 * Shows the tournament offer's pack with its price and rewards and drives its in-app purchase.
 * OnOpen picks the available pack and its store product and closes at once if either is missing.
 * The buy button registers the dialog as the product handler and starts the purchase. On purchase,
 * rewards are granted and the success and reward animation dialogs open in turn. A completed
 * status invokes the stored callback, which marks the event part purchased, shifts the rating
 * dialog's panel back and closes the dialog. Escape is routed through that rating dialog.
 */
using Engine.UI;
using UnityEngine;
using System;
using UnityEngine.UI;
using Assets.Scripts.Core;

namespace TournamentOffer
{
    public class TournamentOfferDialog : BaseDialogEventDialog<TournamentOfferEventItem>, IIapProductHandler
    {
        [SerializeField] private RectTransform _rewardRoot;
        [SerializeField] private UIRewardItemPrefabGetter _rewardPrefabGetter;
        [SerializeField] private FormatTextSetter _productTextSetter;
        [SerializeField] private UIAspectRationChanger _aspectRationChanger;

        private Products.ProductRewardPack _currentPack;
        /// <summary>
        /// Held only between BuyIapProduct and a completed status for the current pack, then
        /// cleared so it runs once.
        /// </summary>
        private Action<IIapProduct, TXN_RESULT> _callback = null;
        private IIapProduct _iapProduct;
        private UIEventWindowInfo _windowInfo;
        /// <summary>
        /// Remembers the last shift applied to the rating dialog's panel so it can be undone after
        /// purchase.
        /// </summary>
        private float _targetDialogOffset = 0;
        private bool _isClosed;

        protected override void OnOpen(object[] param)
        {
            base.OnOpen(param);
            // The window info is optional and read only from the second parameter.
            if (param.Length > 1 && param[1] is UIEventWindowInfo)
            {
                _windowInfo = param[1] as UIEventWindowInfo;
            }
            _currentPack = _specialEvent.EventPart.GetAvailablePack();
            _iapProduct = _currentPack != null ? IapController.Instance.ProductsStorage.GetItemByProductKey(_currentPack.Key) : null;
            if (_currentPack != null && _iapProduct != null)
            {
                _aspectRationChanger.UpdateValue();
                UpdateView();
            }
            else
            {
                CloseImmideatly();
            }
        }

        private void UpdateView()
        {
            _productTextSetter.SetText(_iapProduct.GetPrice(), _iapProduct.GetCurrency());

            RewardsList rewardsList = _currentPack.GetRewardList();
            // Adds one UI item per reward under _rewardRoot, loading each item's asset references
            // before setting its reward.
            for (int i = 0; i < rewardsList.Rewards.Count; i++)
            {
                var prefab = _rewardPrefabGetter.GetUiPrefab(rewardsList.Rewards[i]);
                UIRewardItem rewardItem = Instantiate(prefab, _rewardRoot.transform);
                AssetReferenceUtils.LoadAssets(rewardItem.gameObject);
                rewardItem.SetReward(rewardsList.Rewards[i]);
            }
        }

        public void OnButtonClick()
        {
            BuyIapProduct(OnBuyIapCallback);
        }

        /// <summary>
        /// Moves the panel left by value along x: with x at 0 and value 120 it ends at -120, and a
        /// later call with -120 returns it to 0.
        /// </summary>
        public void UpdateTargetDialogPosition(float value)
        {
            ScooterTournamentRatingDialog targetDialog = ManagerLocator.Get<IDialogManager>().GetDialogByName<ScooterTournamentRatingDialog>(_windowInfo.WindowId);
            if(targetDialog != null)
            {
                targetDialog.HideGoalSpines();
                RectTransform targetUI = targetDialog.transform.Find(_windowInfo.RootId) as RectTransform;

                if (targetUI != null)
                {
                    targetUI.localPosition = new Vector3(targetUI.localPosition.x - value, targetUI.localPosition.y, targetUI.localPosition.z);
                    _targetDialogOffset = value;
                }
            }
        }

        public void BuyIapProduct(System.Action<IIapProduct, TXN_RESULT> callback = null)
        {
            _iapProduct.SetHandler(this);
            _callback = callback;
            IapController.Instance.BuyProductID(_iapProduct);
        }

        public void OnProductStatusChanged(IIapProduct iapProduct, TXN_RESULT result)
        {
            // Status changes for any other product key are ignored.
            if (iapProduct.Key != _currentPack.Key)
                return;

            if (result == TXN_RESULT.Completed)
            {
                EventHelper.SafeCall(_callback, iapProduct, result);
                _callback = null;
            }
        }

        /// <summary>
        /// Grants the rewards first, then opens the success dialog, whose callback opens the reward
        /// animation for the same list. The purchase is recorded in IAP history, open windows are
        /// notified, and product movement is tracked with the history key and source id.
        /// </summary>
        public void OnProductPurchased(IIapProduct iapProduct, bool sandbox)
        {
            RewardsList rewardsList = _currentPack.GetRewardList();
            rewardsList.ReceiveAllRewards(RewardSourceType.Purchase);
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("SuccessDialog", (res) =>
            {
                ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("ReceiveRewardAnimationDialog"
                , callback =>
                {
                },
                new ReceiveRewardsDialogParams { rewardList = rewardsList });
            },
                    TypeMessage.IAPSuccessful
            );
            Debug.Log(iapProduct.Key + " bought successfully.");

            StorageController.Instance.IAPHistory.AddNewPurchase(iapProduct, IapController.Instance.SourceParams);
            UIMainController.Instance.NotifyActiveWindows(new UIEventsArgs
            {
                eventType = UIEventType.ProductPurchased
            });

            rewardsList.TrackProductMovement(new ProductMovementSource
            {
                action = ProductAction.Transaction,
                triggerId = iapProduct.HistoryKey,
                triggerSourceId = IapController.Instance.SourceParams.sourceId
            });
        }

        public virtual void OnBuyIapCallback(IIapProduct product, TXN_RESULT result)
        {
            if (result == TXN_RESULT.Completed)
            {
                _specialEvent.EventPart.OnProductPurchased();
                // Passes the negated stored offset to undo the earlier shift before closing.
                UpdateTargetDialogPosition(-_targetDialogOffset);
                Close();
            }
        }

        /// <summary>
        /// Escape is forwarded to the rating dialog's decline action, at most once, and only when
        /// that dialog is found.
        /// </summary>
        public override void TryCloseWindowByEscapeButton()
        {
            if(!_isClosed)
            {
                ScooterTournamentRatingDialog targetDialog = ManagerLocator.Get<IDialogManager>().GetDialogByName<ScooterTournamentRatingDialog>(_windowInfo.WindowId);

                if (targetDialog != null)
                {
                    targetDialog.OnDeclineButtonClick();
                    _isClosed = true;
                }
            }
        }
    }
}
