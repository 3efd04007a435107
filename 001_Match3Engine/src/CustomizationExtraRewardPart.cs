/*
 * Event part that picks one customization skin as an extra reward, stores its save id in the event
 * save item and grants it on request. ApplyData restores the saved skin or draws a new one, and
 * UpdateData writes it back. ReceiveReward either unlocks the skin silently and opens the
 * wardrobe, or plays the customization reward flow.
 */
using System.Linq;



using UnityEngine;






public class CustomizationExtraRewardPart : EventPart

{

    [SerializeField]

    private System.Collections.Generic.List<UIShopElementData> _skinTypes;



    public UIShopElementData CurrentSkin { get; private set; }



    public override void OnInit() { }



    public override void ApplyData(SpecialEventSaveItem eventItem)

    {

        base.ApplyData(eventItem);



        int skinId = eventItem.GetValue(SpecialEventSaveKey.CustomizationCurrentSkinId);
        CurrentSkin = _skinTypes.FirstOrDefault((x) => x.SaveId == skinId);



        // The saved skin is kept only while its shop item is still locked and buyable. Otherwise a
        // random skin that meets both conditions is drawn, or the result is null when none does.
        if (CurrentSkin == null || !IsSkinLocked(CurrentSkin))

        {

            var availableSkins = _skinTypes.Where((x) => IsSkinLocked(x));



            CurrentSkin = !(availableSkins.Count() > 0) ? null : availableSkins.ToArray()[UnityEngine.Random.Range(0, availableSkins.Count())];

        }

    }



    public override void UpdateData(SpecialEventSaveItem eventItem)

    {

        base.UpdateData(eventItem);

        eventItem.SetValue(SpecialEventSaveKey.CustomizationCurrentSkinId, CurrentSkin != null ? CurrentSkin.SaveId : 0);

    }



    public void ReceiveReward()

    {

        var item = MonoSingleton<GameController>.Instance.MagicBox.GetShopElementById(CurrentSkin.id);

        var sceneName = GameManager.SceneModule.CurrentScene;



        // When the item can't be shown in the current scene, it is unlocked without the reward
        // flow and the wardrobe opens at its category.
        if (!item.IsAvailableOnScene(sceneName))

        {

            item.UnlockElementSilent();



            UIGameWindow window = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");



            string categoryId = MonoSingleton<GameController>.Instance.MagicBox.GetCategoryById(item.Id);

            window.OpenWardrobe(categoryId, item.Id);

        }

        else

        {

            var customization = item.CreateCustomization();

            customization.ReceiveReward(() =>

            {

                MonoSingleton<GameController>.Instance.MyShop.UnlockElement(item);

            });

        }

    }



    /// <summary>
    /// True only when the shop item exists, is locked and can be bought. A missing item counts as
    /// not available.
    /// </summary>
    private bool IsSkinLocked(UIShopElementData skin)
    {
        var shopItem =  MonoSingleton<GameController>.Instance.MagicBox.GetShopElementById(skin.id);
        if (shopItem != null)
        {
            return shopItem.Locked && shopItem.CanBuy;
        }

        return false;
    }

    }
