/*
 * Binds AdsHistoryItem to the extended save-item serializer, adding no members of its own.
 */
using GameDevWare.Serialization;

public class AdsHistoryItemSerializer : ExtendedSaveItemSerializer<AdsHistoryItem>
{
}
