/*
 * Unwraps a receipt in three JSON layers inside the constructor: the outer receipt, then its
 * Payload string, then the json string inside that payload, logging each value as it is read.
 */
using SimpleJSON;
using UnityEngine;

public class GoogleReceipt
{
    public GoogleReceipt(string receiptString)
    {
        var receiptJSON = JSONNode.Parse(receiptString);
        var store = (string)receiptJSON["Store"];
        Debug.Log("Store: " + store);

        TransactionId = (string)receiptJSON["TransactionID"];
        Debug.Log("TransactionID: " + TransactionId);

        Payload = (string)receiptJSON["Payload"];
        Debug.Log("Payload: " + Payload);

        // Payload is itself JSON text, and the constructor has no try block, so anything thrown
        // while reading any layer reaches the caller.
        var payloadJson = JSONNode.Parse(Payload);

        JSON = (string)payloadJson["json"];
        Debug.Log("JSON: " + JSON);

        Signature = (string)payloadJson["signature"];
        Debug.Log("Signature: " + Signature);

        var jsonJSON = JSONNode.Parse((string)payloadJson["json"]);

        OrderId = (string)jsonJSON["orderId"];
        Debug.Log("OrderId: " + OrderId);
    }

    public string Payload { get; private set; }
    public string JSON { get; private set; }
    public string Signature { get; private set; }
    public string TransactionId { get; private set; }
    public string OrderId { get; private set; }
    public int PurchaseType { get; private set; }

    /// <summary>
    /// An empty or absent orderId in the innermost json counts as a test purchase.
    /// </summary>
    public bool IsTestPurchase()
    {
        return string.IsNullOrEmpty(OrderId);
    }
}
