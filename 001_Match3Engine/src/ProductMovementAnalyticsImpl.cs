/*
 * The analytics of the products' movements (IProductMovementAnalytics, heard through the EventManager):
 * each movement of a product, a cross currency or a booster (a reward received, a price spent) is one
 * DevToDev event with the product, the amount, the action, its trigger and trigger source, and the
 * player's level; a product's also carries the resulting balance.
 */
using Assets.Scripts.Core;
using UnityEngine;

[CreateAssetMenu(fileName = "ProductMovementAnalytics", menuName = "Scriptable Objects/Analytics/ProductMovementAnalytics")]
public class ProductMovementAnalyticsImpl : ScriptableObject, IProductMovementAnalytics
{
    public void TrackProductMovement(string type, int amount, int balance, ProductMovementSource source)
    {
        MonoSingleton<DevToDevSystem>.Instance.Sender.AddParam("balance", balance);
        Send("product_movement", type, amount, source);
    }

    public void TrackCurrencyMovement(CrossCurrency crossCurrency, int amount, ProductMovementSource source)
    {
        Send("currency_movement", crossCurrency.ToString().ToLower(), amount, source);
    }

    public void TrackBoosterMovement(BoosterType type, int amount, ProductMovementSource source)
    {
        Send("booster_movement", string.Format(AnalyticsConstants.DTD_VALUE_REWARD_ID_BOOSTER, type.ToString().ToLower()), amount, source);
    }

    private static void Send(string eventName, string product, int amount, ProductMovementSource source)
    {
        IAnalyticsCustomEventsSender sender = MonoSingleton<DevToDevSystem>.Instance.Sender;
        sender.AddParam(AnalyticsConstants.DTD_PARAM_TYPE_LOWERCASE, product);
        sender.AddParam(AnalyticsConstants.DTD_PARAM_AMOUNT_LOWERCASE, amount);
        sender.AddParam(AnalyticsConstants.DTD_PARAM_ACTION_ID, source.action.ToString().ToLower());
        sender.AddParam("trigger_id", source.triggerId ?? AnalyticsConstants.DTD_VALUE_NONE);
        sender.AddParam(AnalyticsConstants.DTD_PARAM_SOURCE_ID, source.triggerSourceId ?? AnalyticsConstants.DTD_VALUE_NONE);
        sender.AddParam(AnalyticsConstants.DTD_PARAM_LEVEL_ID_LOWERCASE, MonoSingleton<StorageController>.Instance.Progress.Match3Level);
        sender.Send(eventName);
    }
}
