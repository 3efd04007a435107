/*
 * ScriptableObject product source that grants a bundle of shop elements. DoAction resolves the
 * element references into a working list and hands it to one of three delivery modes: Silent
 * unlocks all at once, Single presents the first item and unlocks the rest silently, and Sequence
 * presents items one after another. The Single and Sequence flows advance through customization
 * and lot-completion callbacks, consuming the working list from its head, and raise
 * MultiShopRewardReceived once it is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Products
{
    [CreateAssetMenu(menuName = "Products/Sources/MultiShopItemSource")]
    public class MultiShopItemSource : ProductSourceExtended
    {
        /// <summary>
        /// Selects how DoAction delivers the elements; a value outside these three does nothing.
        /// </summary>
        public enum MultiShopReceiveRewardType
        {
            Silent,
            Single,
            Sequence
        }

        public AssetBundleSprite icon;
        [SerializeField] AssetBundleGameObject m_Prefab;
        public RewardType rewardType;
        [SerializeField] MultiShopReceiveRewardType _receiveRewardType;
        /// <summary>
        /// Resolved on each call to GetShopElementData; entries that do not resolve are skipped.
        /// </summary>
        [SerializeField] List<AssetBundleScriptableObject> _shopElementData;

        /// <summary>
        /// Working queue for Single and Sequence delivery; replaced on every DoAction and shortened
        /// as items are received.
        /// </summary>
        List<UIShopElementData> _receiveData;

        private  Action onRewardReceive;

        public Sprite GetSprite()
        {
            return icon == null ? null : icon.GetSource();
        }

        public void SetOnReceiveAction(Action onReceive)
        {
            onRewardReceive = onReceive;
        }

        public override void DoAction(int count)
        {
            // A fresh list is built each time, so removals in the delivery flows do not alter the
            // serialized references.
            _receiveData = GetShopElementData();

            switch (_receiveRewardType)
            {
                case MultiShopReceiveRewardType.Silent:
                    ReceiveRewardSilent();
                    break;
                case MultiShopReceiveRewardType.Single:
                    ReceiveRewardSingle();
                    break;
                case MultiShopReceiveRewardType.Sequence:
                    ReceiveRewardSequence();
                    break;
            }
        }

        /// <summary>
        /// Handles only the head element per call; the next call comes from the unlock completion
        /// callback or from direct recursion.
        /// </summary>
        void ReceiveRewardSequence()
        {
            if (_receiveData.Count > 0)
            {
                var shopElement = MonoSingleton<GameController>.Instance.MagicBox.GetShopElementById(_receiveData[0].id);

                // A non-location item ends the flow: it is unlocked silently and the wardrobe
                // opens, leaving the remaining elements unprocessed and no completion event
                // raised.
                if (!GameManager.SceneModule.IsLocationItem(shopElement.Data.LocationOptions))
                {
                    MonoSingleton<GameController>.Instance.MyShop.UnlockLotSilent(_receiveData[0].id);

                    var uiDialog = MonoSingleton<UIMainController>.Instance.MainUIDialog;
                    var category = MonoSingleton<GameController>.Instance.MagicBox.GetCategoryById(shopElement.Id);

                    uiDialog.OpenWardrobe(category, shopElement.Id);
                    return;
                }

                var customization = shopElement.CreateCustomization();

                if(customization != null)
                {
                    // Completion waits for the customization's receive callback, which passes
                    // ReceiveRewardSequence as the continuation to UnlockLotComplete and then
                    // drops the head element.
                    customization.ReceiveReward(() =>
                    {
                        MonoSingleton<GameController>.Instance.MyShop.UnlockLotComplete(shopElement.Id,
                            ReceiveRewardSequence);
                        _receiveData.RemoveAt(0);
                    });
                }
                else
                {
                    // Without a customization the lot is completed at once and the next element is
                    // handled by recursion; e.g. three such elements unlock in one call chain.
                    MonoSingleton<GameController>.Instance.MyShop.UnlockLotComplete(shopElement.Id);
                    _receiveData.RemoveAt(0);
                    ReceiveRewardSequence();
                }
            }
            else if (MonoSingleton<GameController>.HasInstance)
            {
                // Reached once the queue is empty, including when DoAction found no resolvable
                // elements; skipped when no GameController exists.
                var gameController = MonoSingleton<GameController>.Instance;
                var eventData = new MultiShopRewardReceivedGameEventArgs()
                {
                    eventType = GameEventType.MultiShopRewardReceived,
                    id = Id,
                };

                gameController.RaiseEvent(eventData);
            }
        }

        /// <summary>
        /// Unlocks every element without presentation or a completion event.
        /// </summary>
        void ReceiveRewardSilent()
        {
            for (int i = 0; i < _receiveData.Count; i++)
            {
                MonoSingleton<GameController>.Instance.MyShop.UnlockLotSilent(_receiveData[i].id);
            }
        }

        /// <summary>
        /// Presents only the first element; the others are unlocked silently in the same loop.
        /// </summary>
        void ReceiveRewardSingle()
        {
            if (_receiveData.Count > 0)
            {
                for (int i = 0; i < _receiveData.Count; i++)
                {
                    if (i == 0)
                    {
                        var shopElement = MonoSingleton<GameController>.Instance.MagicBox.GetShopElementById(_receiveData[i].id);

                        if (!GameManager.SceneModule.IsLocationItem(shopElement.Data.LocationOptions))
                        {
                            MonoSingleton<GameController>.Instance.MyShop.UnlockLotSilent(_receiveData[i].id);

                            var uiDialog = MonoSingleton<UIMainController>.Instance.MainUIDialog;
                            var category = MonoSingleton<GameController>.Instance.MagicBox.GetCategoryById(shopElement.Id);

                            uiDialog.OpenWardrobe(category, shopElement.Id);
                            // Returning here also skips the silent unlock of the remaining
                            // elements.
                            return;
                        }

                        var customization = shopElement.CreateCustomization();

                        if(customization != null)
                        {
                            // After the first item is received, the continuation is
                            // ReceiveRewardSequence, so the remaining, already unlocked elements
                            // are then walked as a sequence.
                            customization.ReceiveReward(() =>
                            {
                                MonoSingleton<GameController>.Instance.MyShop.UnlockLotComplete(shopElement.Id,
                                    ReceiveRewardSequence);
                                _receiveData.RemoveAt(0);
                            });
                        }
                        else
                        {
                            // Here the first element stays in the queue and no completion event is
                            // raised.
                            MonoSingleton<GameController>.Instance.MyShop.UnlockLotComplete(shopElement.Id);
                        }
                    }
                    else
                    {
                        MonoSingleton<GameController>.Instance.MyShop.UnlockLotSilent(_receiveData[i].id);
                    }
                }
            }
            else if (MonoSingleton<GameController>.HasInstance)
            {
                var gameController = MonoSingleton<GameController>.Instance;
                var eventData = new MultiShopRewardReceivedGameEventArgs()
                {
                    eventType = GameEventType.MultiShopRewardReceived,
                    id = Id,
                };

                gameController.RaiseEvent(eventData);
            }
        }

        public override int GetProductBalance()
        {
            // Reports the player's coin balance regardless of the granted elements.
            return GameManager.Managers.CurrencyGetter.GetCurrency(CrossCurrency.Coins);
        }

        public override UIRewardItem GetUI()
        {
            // Returns the UIRewardItem on the prefab, or null when the bundle source is missing.
            var go = m_Prefab.GetSource();

            if (go)
            {
                return go.GetComponent<UIRewardItem>();
            }

            return null;
        }

        public List<UIShopElementData> GetShopElementData()
        {
            var list = new List<UIShopElementData>();

            for (int i = 0; i < _shopElementData.Count; i++)
            {
                var src = _shopElementData[i].GetSource();

                // Entries whose source does not resolve are skipped; a source of another type is
                // added as null through the as cast.
                if (src)
                {
                    list.Add(src as UIShopElementData);
                }
            }

            return list;
        }

        public override string GetUIText(int count)
        {
            return string.Empty;
        }

        public override RewardType GetRewardType()
        {
            return rewardType;
        }

        public string GetUIPrefabName()
        {
            return m_Prefab == null ? string.Empty : m_Prefab.name;
        }

        public string GetUIPrefabPath()
        {
            return m_Prefab == null ? string.Empty : m_Prefab.GetBundlePath();
        }

        public string GetUIPrefabBundleName()
        {
            return m_Prefab == null ? string.Empty : m_Prefab.bundleName;
        }
    }
}
