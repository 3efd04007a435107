/*
 * Holds subscription values set in the Inspector and exposes them through plain getters. These are
 * a move count (5 by default), a life count, a coin percentage and two reward pack arrays. Its
 * lifecycle and save overrides only call the base EventPart.
 */
using DG.Tweening;
using I2.Loc;
using UnityEngine;

public class SubscriptionPart : EventPart
{
    [SerializeField]
    protected int _countOfMoves = 5;
    public string idProductCurrent;
    public string idProductOld;
    [SerializeField]
    protected int _lifeCount;
    [SerializeField]
    protected float _percentCoins;
    [SerializeField]
    private BaseRewardPack[] _packs;
    [SerializeField]
    private BaseRewardPack[] _basePacks;

    public override void OnInit()
    {
        
    }

    public override void StartEvent()
    {
        base.StartEvent();
    }

    public int MovesCount() {
        return _countOfMoves;
    }

    /// <summary>
    /// Both getters return the serialized arrays themselves, so a caller that changes their
    /// elements changes the configured packs.
    /// </summary>
    public BaseRewardPack[] GetNewtPacks() {
        return _packs;
    }
    public BaseRewardPack[] GetBasetPacks() {
        return _basePacks;
    }
    public int Lives() {
        return _lifeCount;
    }

    public float Percent() {
        return _percentCoins;
    }

    public void UpdateUI() {
        
    }

    public override void ApplyData(SpecialEventSaveItem specialEventSaveItem)
    {
        base.ApplyData(specialEventSaveItem);
    }

    public override void UpdateData(SpecialEventSaveItem specialEventSaveItem)
    {
        base.UpdateData(specialEventSaveItem);
    }
}
