/*
 * The booster panel of the windows before a level: each booster's element (UIBoosterElement) shows
 * how many the player has and whether it is chosen. A tap chooses a booster the player has for the
 * level, or takes it back; with none left (or with buy) it buys the booster's pack for coins at the
 * price of the settings (BuyBoosterSettings) and chooses it; coins short open the bank.
 */
using System;
using UnityEngine;

public class UIBuyBoostersPanel : MonoBehaviour
{
    private const string BANK_WINDOW = "BankPopup";

    [SerializeField] private BuyBoosterSettings _settings;
    [SerializeField] private UIBoosterElement[] _boosterElements = new UIBoosterElement[0];

    private void Awake()
    {
        foreach (UIBoosterElement element in _boosterElements)
        {
            BoosterType type = element.type;
            element.Init(x => OnBoosterButtonClick(x));
            IBuyBoosterData price = _settings.GetCoinPriceData(type);
            if (price != null)
            {
                element.BuyElement.Init(_settings.GetBoosterViewData(type), price, () => OnBoosterButtonClick(type, true));
            }
        }
    }

    public void UpdateBoosters()
    {
        GameController game = GameController.Instance;
        foreach (UIBoosterElement element in _boosterElements)
        {
            element.SetState(game.GetBoosterCount(element.type), game.IsBoosterSelected(element.type), game.IsBoosterLocked(element.type));
        }
    }

    public void OnBoosterButtonClick(BoosterType type, bool buy = false)
    {
        GameController game = GameController.Instance;
        if (game.IsBoosterLocked(type))
        {
            return;
        }
        if (!buy && game.GetBoosterCount(type) > 0)
        {
            if (game.IsBoosterSelected(type))
            {
                game.DeselectBooster(type);
            }
            else
            {
                game.SelectBooster(type);
            }
        }
        else
        {
            IBuyBoosterData price = _settings.GetCoinPriceData(type);
            if (price == null)
            {
                return;
            }
            if (game.TrySpendCoins(price.GetPrice()))
            {
                game.AddBooster(type, price.GetCount());
                game.SelectBooster(type);
            }
            else
            {
                UIMainController.Instance.GetWindow(BANK_WINDOW).OpenWindow();
            }
        }
        UpdateBoosters();
    }

    public UIBoosterElement GetBoosterElementByType(BoosterType type)
    {
        return Array.Find(_boosterElements, x => x.type == type);
    }
}
