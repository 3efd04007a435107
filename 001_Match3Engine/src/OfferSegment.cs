/*
 * Decides whether the current player falls into an offer segment that is built from JSON and
 * tested against the stored purchase history. CreateSegmentByJSON reads the isDepositor flag to
 * pick the depositor or non-depositor subclass, then calls InitByJSON. There each subclass lets
 * the base read the id first and then reads its own range bounds. IsActive on either subclass
 * returns false at the first failed check. Both subclasses read history through the
 * StorageController singleton.
 */
using Assets.Scripts.Core;
using SimpleJSON;

/// <summary>
/// Full definition of client segment
/// </summary>
public class DepositorSegment : OfferSegment
{
    public int LastDepositTimeMin { get; set; }

    public int LastDepositTimeMax { get; set; }

    public float LastDepositValueMin { get; set; }

    public float LastDepositValueMax { get; set; }

    public float MaxDepositValueMin { get; set; }

    public float MaxDepositValueMax { get; set; }

    public override bool IsDepositor => true;

    /// <summary>
    /// The checks run in order and stop at the first failure, so a player who is not a depositor
    /// never reaches the range checks.
    /// </summary>
    public override bool IsActive()
    {
        if (!IAPHistory.IsDepositor())
            return false;

        if (!CheckLastDepositTime())
            return false;

        if (!CheckLastDepositValue())
            return false;

        if (!CheckMaxDepositValue())
            return false;

        return true;
    }

    public override void InitByJSON(JSONNode json)
    {
        base.InitByJSON(json);
        LastDepositTimeMin = json["ldtmin"].AsInt;
        LastDepositTimeMax = json["ldtmax"].AsInt;
        LastDepositValueMin = json["ldvmin"].AsFloat;
        LastDepositValueMax = json["ldvmax"].AsFloat;
        MaxDepositValueMin = json["mdvmin"].AsFloat;
        MaxDepositValueMax = json["mdvmax"].AsFloat;
    }

    private bool CheckLastDepositTime()
    {
        int timeWithoutPurchase = IAPHistory.GetDaysWithoutPurchase();
        // Both bounds are inclusive: with a min of 3 and a max of 7, both 3 and 7 days match.
        return timeWithoutPurchase >= LastDepositTimeMin &&
               timeWithoutPurchase <= LastDepositTimeMax;
    }

    private bool CheckLastDepositValue()
    {
        float lastDeposit = IAPHistory.LastDepositValue;
        // A recorded value of 0 is treated as 0.99 before the range test.
        if (lastDeposit == 0)
        {
            lastDeposit = 0.99f;
        }

        // The lower bound is inclusive and the upper bound exclusive: with a min of 0.99 and a max
        // of 4.99, a deposit of 0.99 passes and 4.99 fails.
        return lastDeposit >= LastDepositValueMin && lastDeposit < LastDepositValueMax;
    }

    private bool CheckMaxDepositValue()
    {
        float max = IAPHistory.MaxDepositValue;
        // The same 0-to-0.99 substitution and half-open range apply here as for the last deposit.
        if (max == 0)
        {
            max = 0.99f;
        }

        return max >= MaxDepositValueMin && max < MaxDepositValueMax;
    }
}

public class NonDepositorSegment : OfferSegment
{
    public int RegTimeMin { get; set; }

    public int RegTimeMax { get; set; }

    public override bool IsDepositor => false;

    public override bool IsActive()
    {
        if (IAPHistory.IsDepositor())
            return false;

        if (!CheckRegDays())
            return false;

        return true;
    }

    public override void InitByJSON(JSONNode json)
    {
        base.InitByJSON(json);
        RegTimeMin = json["regmin"].AsInt;
        RegTimeMax = json["regmax"].AsInt;
    }

    private bool CheckRegDays()
    {
        // The registration bounds are compared against GetDaysWithoutPurchase, inclusive at both
        // ends.
        int timeWithoutPurchase = IAPHistory.GetDaysWithoutPurchase();
        return timeWithoutPurchase >= RegTimeMin && timeWithoutPurchase <= RegTimeMax;
    }
}

public abstract class OfferSegment
{
    public string Id { get; private set; }

    public abstract bool IsDepositor { get; }

    /// <summary>
    /// This is read again on every access, so each check sees the current history.
    /// </summary>
    protected IAPHistory IAPHistory => MonoSingleton<StorageController>.Instance.IAPHistory;

    public static OfferSegment CreateSegmentByJSON(JSONNode json)
    {
        var isDepositor = json["isDepositor"].AsBool;
        OfferSegment segment = isDepositor ? (OfferSegment) new DepositorSegment() : new NonDepositorSegment();
        segment.InitByJSON(json);
        return segment;
    }

    public virtual void InitByJSON(JSONNode json)
    {
        Id = json["id"];
    }

    public abstract bool IsActive();
}
