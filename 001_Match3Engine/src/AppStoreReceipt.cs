/*
 * Parses a receipt JSON string once in the constructor, logs its Store, TransactionID and Payload
 * fields, and keeps the last two as read-only properties.
 */
using SimpleJSON;
using UnityEngine;

    public class AppStoreReceipt
    {
        public AppStoreReceipt(string receiptString)
        {
            var receiptJSON = JSONNode.Parse(receiptString);
            // The store value is only logged and is not kept.
            var store = (string)receiptJSON["Store"];
            Debug.Log("Store: " + store);

            TransactionId = (string)receiptJSON["TransactionID"];
            Debug.Log("TransactionID: " + TransactionId);

            Payload = (string)receiptJSON["Payload"];
            Debug.Log("Payload: " + Payload);
        }

        public string Payload { get; private set; }
        public string TransactionId { get; private set; }
    }
