/*
 * Trigger offer pack contract. A pack has trigger and IAP segment ids, an availability time and a
 * writable seconds-left value. It checks availability, consumes with a callback, opens and closes
 * its dialog, and lists its rewards.
 */
using GameDevWare.Serialization;
using System;
using System.Collections.Generic;
using UnityEngine;

[TypeSerializer(typeof(ClassActivatorPseudonymSerializer))]
public interface ITriggerOfferPack
{
    int TriggerId { get; }
    int AvailabilityTime { get; }
    int SecondsLeft { get; set; }
    int IapSegmentId { get; }

    bool IsAvailable();
    void Consume(Action consumeAction);

    GameObject GetUiPricePrefab();

    void OpenTriggerOfferDialog();
    void CloseTriggerOfferDialog();

    /// <summary>
    /// Returns the rewards as RewardSourceData; GetRewards returns the same rewards as DTOs.
    /// </summary>
    IEnumerable<RewardSourceData> GetRewardsDeprecated();
    IEnumerable<RewardSourceDto> GetRewards();
}
