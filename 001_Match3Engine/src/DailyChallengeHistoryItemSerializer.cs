/*
 * The saves' serializer of a daily challenge's history item (DailyChallengeHistoryItem).
 */
using GameDevWare.Serialization;

public class DailyChallengeHistoryItemSerializer : ExtendedSaveItemSerializer<DailyChallengeHistoryItem>
{
}
