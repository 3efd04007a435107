/*
 * Holds the values of one in-app purchase for the analytics event tagged BuyIAP; each public field
 * carries an attribute giving the parameter name it is reported under. Currency and boost counts
 * come in before and after pairs.
 */
using UnityEngine;

[AnalyticsEventNameAttribute("BuyIAP")]
public class BuyIapDto
{
    [AnalyticsParameterNameAttribute("purchase_name")]
    public string purchaseName;

    [AnalyticsParameterNameAttribute("price")]
    public float price;

    [AnalyticsParameterNameAttribute("level_id")]
    public int levelId;

    [AnalyticsParameterNameAttribute("source_type_id")]
    public string sourceTypeId;

    [AnalyticsParameterNameAttribute("source_id")]
    public string sourceId;

    [AnalyticsParameterNameAttribute("item_id")]
    public string itemId;

    [AnalyticsParameterNameAttribute("pre_curr1")]
    public int preCurrency1;

    /// <summary>
    /// Unlike the scalar fields, this name holds a {0} format slot, and the field is an array
    /// rather than a single value.
    /// </summary>
    [AnalyticsParameterNameAttribute("pre_boost{0}")]
    public int[] preBoosts;

    [AnalyticsParameterNameAttribute("post_curr1")]
    public int postCurrency1;

    [AnalyticsParameterNameAttribute("post_boost{0}")]
    public int[] postBoosts;

    [AnalyticsParameterNameAttribute("friends")]
    public int friends;

    [AnalyticsParameterNameAttribute("new_depositor")]
    public bool isNewDepositor;

    [AnalyticsParameterNameAttribute("friendies")]
    public int friendies;

    [AnalyticsParameterNameAttribute("keys")]
    public int keys;
}
