/*
 * Switches the game's fail-moves settings between a base asset and a subscription asset, using a
 * cooldown measured from the last time free moves were used, and stores that timestamp in the
 * subscription event save. OnUseFreeMoves records the current time and applies the base asset.
 * TryChangeValue applies the subscription asset again if free moves were never used or once 86400
 * units of GetCurrentTime have passed. ApplyData loads the timestamp from the save part under a
 * fixed id and creates that part if it is missing. UpdateData writes the timestamp back.
 */
using System;
using Assets.Scripts.Cutscene;
using I2.Loc;
using UnityEngine;

[NodeGroup("Subscription")]
public class BoostFreeMovesPart : Match3TaskLogicEventPart, IFreeMoves, IEventHandler
{
    [SerializeField]
    private FailMovesSO _baseFailMovesSO;
    [SerializeField]
    private FailMovesSO _subscriptionSO;
    /// <summary>
    /// Unity does not serialize this field, so it is restored only through ApplyData. It stays 0
    /// until then, and TryChangeValue treats 0 as never used.
    /// </summary>
    [NonSerialized]
    private int _lastUseTime;
    private const string _saveId = "BoostFreeMovesPartID";
    
    public override void OnInit()
    {

    }

    public void OnUseFreeMoves()
    {
        // The time is stamped before switching to the base asset, so TryChangeValue keeps the
        // subscription value back until the window has passed.
        _lastUseTime = DateTimeUtils.GetCurrentTime();
        ResourceManager.GetGameSettings().SetFailMoves(_baseFailMovesSO);
    }
    public void TryChangeValue()
    {
        // Example: with a use at 1000, the subscription asset returns once the current time
        // reaches 1000 + 86400 = 87400.
        if (_lastUseTime <= 0
            || _lastUseTime + 24 * 60 * 60 <= DateTimeUtils.GetCurrentTime())
        {
            ResourceManager.GetGameSettings().SetFailMoves(_subscriptionSO);
        }
    }

    public override void ApplyData(SpecialEventSaveItem specialEventSaveItem)
    {
        base.ApplyData(specialEventSaveItem);
        // If universalSave is some other save type, the cast gives null and nothing is loaded or
        // added.
        SubscriptionEventSaveItem save = specialEventSaveItem.universalSave as SubscriptionEventSaveItem;

        if (save != null)
        {
            SubscriptionEventSaveItem.BoostFreeMovesSavePart part = save.GetData<SubscriptionEventSaveItem.BoostFreeMovesSavePart>(_saveId);
            if (part != null)
            {
                _lastUseTime = part.lastUseTime;
            }
            else
            {
                // No part exists with this id yet, so one is added holding the current, possibly
                // 0, time.
                save.partSavelist.Add(new SubscriptionEventSaveItem.BoostFreeMovesSavePart()
                {
                    id = _saveId,
                    lastUseTime = _lastUseTime
                } as SubscriptionEventSaveItem.SubscriptionSavePart);
            }
        }
    }
    public override void UpdateData(SpecialEventSaveItem specialEventSaveItem)
    {
        base.UpdateData(specialEventSaveItem);
        SubscriptionEventSaveItem save = specialEventSaveItem.universalSave as SubscriptionEventSaveItem;

        if (save != null)
        {
            SubscriptionEventSaveItem.BoostFreeMovesSavePart part = save.GetData<SubscriptionEventSaveItem.BoostFreeMovesSavePart>(_saveId);
            if (part != null)
            {
                part.lastUseTime = _lastUseTime;
            }
            else
            {
                save.partSavelist.Add(new SubscriptionEventSaveItem.BoostFreeMovesSavePart()
                {
                    id = _saveId,
                    lastUseTime = _lastUseTime
                } as SubscriptionEventSaveItem.SubscriptionSavePart);
            }
        }
    }
}
