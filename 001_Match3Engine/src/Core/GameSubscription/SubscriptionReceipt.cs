/*
 * Wraps Unity IAP subscription info and reports how much subscription time is left, measured
 * against a UTC time that the caller supplies.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Core.GameSubscription
{
    public class SubscriptionReceipt : ISubscriptionReceipt
    {
        private readonly SubscriptionInfo _info;

        public SubscriptionReceipt(SubscriptionInfo info)
        {
            _info = info;
        }

        /// <summary>
        /// Return TimeSpan - subtract now Utc date from expire date.
        /// </summary>
        /// <param name="nowDateUtc"> time from server </param>
        public TimeSpan RemainingTime(DateTime nowDateUtc)
        {
            Debug.Log("       ---------    nowDateUtc " + nowDateUtc);

            Debug.Log("       ---------    _info.getPurchaseDate() " + _info.getPurchaseDate());

            Debug.Log("       ---------    _info.getExpireDate() " + _info.getExpireDate());

            Debug.Log("       ---------    (nowDateUtc - _info.getPurchaseDate()) " + (_info.getExpireDate() - nowDateUtc));

            // The result turns negative once expiry has passed. For example, an expiry of 10:00
            // with now at 12:00 gives minus two hours.
            return _info.getExpireDate() - nowDateUtc;
        }
    }
}
