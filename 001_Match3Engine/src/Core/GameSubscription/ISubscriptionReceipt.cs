/*
 * Receipt that reports remaining time against a UTC now supplied by the caller.
 */
using System;
namespace Core.GameSubscription
{
    public interface ISubscriptionReceipt
    {
        TimeSpan RemainingTime(DateTime nowDateUtc);
    }
}
