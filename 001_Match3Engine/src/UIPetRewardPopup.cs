/*
 * Popup that shows a pet image and a reward, then animates the reward on Continue. SetData takes
 * the sprite from the character's current skin when one is set, else from the pet's own sprite
 * name. It also replaces any previous reward item with a fresh one from the base_ui bundle.
 * Continue flies the reward from its icon and closes when the animation ends. Closing fires the
 * Accepted callback once, stops the animation and refreshes the coin display.
 */
using UnityEngine;
using UnityEngine.UI;
using GameManager;

public class UIPetRewardPopup : UIPopupWindow
{
    [SerializeField]
    private Image _petImage;

    [SerializeField]
    private RectTransform _rewardRoot;

    private UIRewardItem _rewardItem;

    private BaseReward _reward;

    public override void OpenWindow()
    {
        base.OpenWindow();
    }

    public void SetData(AnimalCollectionElement petAnimal, BaseReward reward)
    {
        var character = MonoSingleton<GameController>.Instance.Characters.GetCharacterByName(petAnimal.ElementName);
        var petSpriteName = petAnimal.SpriteName;
        // Falls back to the pet's sprite name when the character is missing or has no skin id.
        if (character != null)
        {
            var skinId = character.GetCurrentCharacterSkin();
            if (!string.IsNullOrEmpty(skinId))
            {
                petSpriteName = skinId;
            }
        }

        _petImage.sprite = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<Sprite>("commonresources", petSpriteName, true);

        // Keeps only one reward item under the root at a time.
        if (_rewardItem != null)
        {
            Destroy(_rewardItem.gameObject);
        }

        _reward = reward;

        var prefab = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAsset<GameObject>("base_ui", string.Format("Assets/Prefabs/Dialogs/RewardPrefabs/{0}.prefab", reward.GetUIPrefabName()), true);
        var rewardItem = prefab.GetComponent<UIRewardItem>();
        _rewardItem = Instantiate(rewardItem, _rewardRoot, false);
        _rewardItem.SetReward(reward, false);
        // Sets the icon to 80 by 80 and places the text on the right.
        _rewardItem.SetImageSize(new Vector2(80,80));
        _rewardItem.SetTextSide(TextSide.Right);
    }

    public void OnContinueButtonClick()
    {
        if (_reward != null)
        {
            MonoSingleton<RewardAnimController>.Instance.PlayRewardAnimation(_reward, _rewardItem.iconRect, null, CloseWindow);
            // Cleared so repeated taps during the animation are ignored.
            _reward = null;
        }
    }

    public override void CloseWindow()
    {
        if (_callback != null)
        {
            _callback(new PopupCallbackParameters { CallbackType = PopupCallbackType.Accepted });
            _callback = null;
        }
        
        base.CloseWindow();

        MonoSingleton<RewardAnimController>.Instance.KillRewardAnimation();

        UIMainController.Instance.NotifyActiveWindows(new UIEventsValueChangedArgs
        {
            eventType = UIEventType.CoinsUpdated,
            NewValue = Managers.CurrencyGetter.GetCurrency(CrossCurrency.Coins)
        });
    }
}
