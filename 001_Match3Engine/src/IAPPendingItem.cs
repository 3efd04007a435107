/*
 * Holds a store Product together with its payload and its deposit data as JSON.
 */
using UnityEngine.Purchasing;

public class IAPPendingItem
{
    public Product Product { get; set; }
    public string Payload { get; set; }
    public JSONObject DepositData { get; set; }
}
