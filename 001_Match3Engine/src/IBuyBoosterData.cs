/*
 * The price of a booster sold before a level (for coins, CoinsPriceData, or for money, MoneyPriceData):
 * the booster it sells, how many, the price, and their texts for the buy element.
 */
public interface IBuyBoosterData
{
    BoosterType GetBoosterType();

    int GetCount();

    string GetCountText();

    int GetPrice();

    string GetPriceText();
}
