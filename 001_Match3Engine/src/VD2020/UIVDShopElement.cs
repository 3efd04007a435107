/*
 * One element with a default and an elite reward lot side by side. Init stores the needed score,
 * both reward packs and the owning event item. It then sets each lot's lock, claim button and
 * received mark from the given state, and builds reward visuals under each lot's root. A claim tap
 * marks that lot Received in the UI, blocks the event dialog's input, and hands the score and
 * reward pack to the event item. A static flag, shared by every element, drops further taps for
 * 0.2 seconds after any claim.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace VD2020
{
    public class UIVDShopElement : UILockedObject
    {
        [SerializeField] GameObject _root;
        [SerializeField] RectTransform _defaultBoosterRoot;
        [SerializeField] RectTransform _eliteImageBoosterRoot;
        [SerializeField] GameObject _emptyImage;
        [SerializeField] Image _eliteBg;
        [SerializeField] Image _defaultBg;
        [SerializeField] Sprite _emptySprite;
        [SerializeField] GameObject _lockDefaultImage;
        [SerializeField] GameObject _lockEliteImage;
        [SerializeField] GameObject _receivedDefaultMarkImage;
        [SerializeField] GameObject _receivedElitetMarkImage;
        [SerializeField] RectTransform _claimDefaultButtonRectStubForFUE;
        [SerializeField] GameObject _claimDefaultButton;
        [SerializeField] GameObject _claimEliteButton;

        /// <summary>
        /// Static, so a claim on any element blocks taps on all elements until BlockFastTapping
        /// clears it.
        /// </summary>
        private static bool _onElementPressed = false;
        /// <summary>
        /// Threshold of this element, passed back to the event item with each claim.
        /// </summary>
        private int _neededScore;
        private int _currentScore;
        private UIVDElementState _defaultState;
        private UIVDElementState _eliteState;
        private SimpleRewardPack _defaultRewardPack;
        private SimpleRewardPack _eliteRewardPack;
        private VDEventItem _vDEventItem;

        /// <summary>
        /// Folder of reward prefabs in the base_ui bundle; CreateUISpriteByData appends the prefab
        /// name and ".prefab".
        /// </summary>
        private string _defaultRewardPath = "Assets/Prefabs/Dialogs/RewardPrefabs";

        public void Init(VDShopElement data, UIVDElementState defaultState, UIVDElementState eliteState, VDEventItem vDEventItem)
        {
            _defaultState = defaultState;
            _eliteState = eliteState;

            _neededScore = data.needPoints;
            _vDEventItem = vDEventItem;

            _defaultRewardPack = data.defaultRewardPack;
            _eliteRewardPack = data.eliteRewardPack;

            // States are applied before the visuals are built, so a Nothing reward handled in
            // CreateUISpriteByData can override the claim button and received mark set here.
            UpdateDefaultLot(defaultState);
            UpdateEliteLot(eliteState);

            CreateUISpriteByData(_defaultRewardPack.GetRewards(), _defaultBoosterRoot, false);
            CreateUISpriteByData(_eliteRewardPack.GetRewards(), _eliteImageBoosterRoot, true);
        }

        public void ShowObject(bool isVisible)
        {
            _root.SetActive(isVisible);
        }

        /// <summary>
        /// Claims the default lot: the lot switches to Received in the UI before the event item is
        /// notified, whatever OnGetDefaultReward then does.
        /// </summary>
        public void GetDefaultReward()
        {
            // Drops the tap while the 0.2 second window from any earlier claim is still open.
            if (_onElementPressed)
                return;

            StartCoroutine(BlockFastTapping(0.2f));
            ManagerLocator.Get<IDialogManager>().GetDialog<VDDialog>(_vDEventItem.popupName).BlockInput();
            UpdateDefaultLot(UIVDElementState.Received);
            _vDEventItem.OnGetDefaultReward(_neededScore, _defaultRewardPack);
        }

        /// <summary>
        /// Same flow as GetDefaultReward, for the elite lot and its reward pack.
        /// </summary>
        public void GetEliteReward()
        {
            if (_onElementPressed)
                return;

            StartCoroutine(BlockFastTapping(0.2f));
            ManagerLocator.Get<IDialogManager>().GetDialog<VDDialog>(_vDEventItem.popupName).BlockInput();
            UpdateEliteLot(UIVDElementState.Received);
            _vDEventItem.OnGetEliteReward(_neededScore, _eliteRewardPack);
        }

        public RectTransform GetDefaultClaimButtonRect()
        {
            return _claimDefaultButtonRectStubForFUE;
        }

        #region Create reward sprites

        /// <summary>
        /// Builds visuals for each reward. Prefab-based types are loaded from the bundle,
        /// instantiated under root and filled from the reward. A shop item adds an Image to the
        /// lot's root. Nothing turns the lot into an empty slot. Other reward types are skipped.
        /// </summary>
        private void CreateUISpriteByData(IEnumerable<BaseReward> data, RectTransform root, bool isElite)
        {
            foreach (var item in data)
            {
                var rewardType = item.GetRewardType();

                switch (rewardType)
                {
                    case RewardType.Coins:
                    case RewardType.BoosterBroom:
                    case RewardType.BoosterDoubleIcecream:
                    case RewardType.BoosterMixAndDouble:
                    case RewardType.BoosterTripleAndDouble:
                    case RewardType.InfiniteLives:
                    case RewardType.Keys:
                        var prefabName = item.GetUIPrefabName();
                        // For example, a prefab name Coins gives
                        // Assets/Prefabs/Dialogs/RewardPrefabs/Coins.prefab.
                        var path = string.Format(_defaultRewardPath + "/{0}.prefab", item.GetUIPrefabName());
                        var bundleObject = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAsset<GameObject>("base_ui", path, true);
                        var prefab = Object.Instantiate(bundleObject, root);
                        var rewardItem = prefab.GetComponent<UIRewardItem>();
                        rewardItem.SetRewardByData(item);
                        // Caps the amount text size and places the text 75 units up from its
                        // anchor.
                        rewardItem.textElement.fontSizeMax = 60;
                        rewardItem.textElement.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 75);
                        var rootRect = root.rect;
                        var prefabRT = prefab.GetComponent<RectTransform>();
                        var centerV2 = new Vector2(0.5f, 0.5f);
                        prefabRT.anchorMax = centerV2;
                        prefabRT.anchorMin = centerV2;
                        prefabRT.pivot = centerV2;
                        // With anchors and pivot centred, sizeDelta is the absolute size, so the
                        // item matches root's current width and height.
                        prefabRT.sizeDelta = new Vector2(rootRect.width, rootRect.height);
                        break;

                    case RewardType.ShopItem:
                        var sprite = (item as ShopReward).GetUISprite();
                        var root1 = isElite ? _eliteImageBoosterRoot : _defaultBoosterRoot;
                        var image = root1.gameObject.AddComponent<Image>();
                        image.preserveAspect = true;
                        image.sprite = sprite;
                        break;

                    // Empty lot: hides the claim button and received mark whatever the state was,
                    // swaps the background to the empty sprite and shows the empty image.
                    case RewardType.Nothing:
                        (isElite ? _claimEliteButton : _claimDefaultButton).SetActive(false);
                        (isElite ? _receivedElitetMarkImage : _receivedDefaultMarkImage).SetActive(false);
                        (isElite ? _eliteBg : _defaultBg).sprite = _emptySprite;
                        _emptyImage.SetActive(true);
                        break;
                }
            }
        }

        #endregion

        #region Update button state

        /// <summary>
        /// Exactly one of lock, claim button and received mark is active for Closed, Opened or
        /// Received; any other state hides all three.
        /// </summary>
        private void UpdateDefaultLot(UIVDElementState state)
        {
            _lockDefaultImage.SetActive(state == UIVDElementState.Closed);
            _claimDefaultButton.SetActive(state == UIVDElementState.Opened);
            _receivedDefaultMarkImage.SetActive(state == UIVDElementState.Received);
        }

        private void UpdateEliteLot(UIVDElementState state)
        {
            _lockEliteImage.SetActive(state == UIVDElementState.Closed);
            _claimEliteButton.SetActive(state == UIVDElementState.Opened);
            _receivedElitetMarkImage.SetActive(state == UIVDElementState.Received);
        }
        #endregion

        /// <summary>
        /// Sets the shared flag, waits the given seconds in scaled time, then clears it.
        /// </summary>
        private IEnumerator BlockFastTapping(float time)
        {
            _onElementPressed = true;
            yield return new WaitForSeconds(time);
            _onElementPressed = false;
        }
    }
}
