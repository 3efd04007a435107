/*
 * Player segment from the server that decides from the purchase history whether it is active.
 * Depositor segments check the days since the last purchase and the last and max deposit values,
 * while non-depositor segments check a day range.
 */
using System;
using Assets.Scripts.Core;

[Serializable]
public class SegmentDto : IOfferSegment
{
    public string id;
    public bool isDepositor;
    public int ldtmin;
    public int ldtmax;
    public float ldvmin;
    public float ldvmax;
    public float mdvmin;
    public float mdvmax;
    public float regmin;
    public float regmax;

    public string Id => id;

    public bool IsActive()
    {
        if (isDepositor)
        {
            return IAPHistory.IsDepositor() && CheckLastDepositTime() && CheckLastDepositValue() &&
                   CheckMaxDepositValue();
        }
        
        return !IAPHistory.IsDepositor() && CheckRegDays();
    }

    private IAPHistory IAPHistory => MonoSingleton<StorageController>.Instance.IAPHistory;

    private bool CheckLastDepositTime()
    {
        int days = IAPHistory.GetDaysWithoutPurchase();
        // Both day bounds are inclusive.
        return days >= ldtmin && days <= ldtmax;
    }

    private bool CheckLastDepositValue()
    {
        float value = IAPHistory.LastDepositValue;
        // A zero value is checked as 0.99. The lower bound is inclusive and the upper exclusive,
        // so with ldvmin 0.5 and ldvmax 1 a zero last deposit passes.
        if (value == 0)
            value = 0.99f;
        
        return value >= ldvmin && value < ldvmax;
    }
    
    private bool CheckMaxDepositValue()
    {
        float value = IAPHistory.MaxDepositValue;
        if (value == 0)
            value = 0.99f;
        
        return value >= mdvmin && value < mdvmax;
    }

    private bool CheckRegDays()
    {
        int days = IAPHistory.GetDaysWithoutPurchase();
        return days >= regmin && days <= regmax;
    }
}
