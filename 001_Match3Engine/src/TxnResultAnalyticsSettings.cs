/*
 * Maps transaction results to the strings sent in analytics, and to whether a purchase event also
 * reports depositor status.
 */
using System;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "TxnResultAnalyticsSettings", menuName = "Scriptable Objects/Analytics/TxnResultAnalyticsSettings")]
public class TxnResultAnalyticsSettings : ScriptableObject
{
    [SerializeField] 
    private TxnResult[] _txnResultStrings;

    public TxnResult GetByResult(TXN_RESULT result)
    {
        // The first matching entry wins, and null is returned when no entry matches.
        return _txnResultStrings.FirstOrDefault(x => x.result == result);
    }
    
    [Serializable]
    public class TxnResult
    {
        public TXN_RESULT result;
        public string value;
        public bool trackNewDepositor;
    }
}
