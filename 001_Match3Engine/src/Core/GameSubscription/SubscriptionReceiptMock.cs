/*
 * Used when no receipt string exists; it reports zero remaining time for any date.
 */
using System;

namespace Core.GameSubscription
{
    public class SubscriptionReceiptMock : ISubscriptionReceipt
    {
        public TimeSpan RemainingTime(DateTime nowDate) 
            => TimeSpan.Zero;
    }
}
