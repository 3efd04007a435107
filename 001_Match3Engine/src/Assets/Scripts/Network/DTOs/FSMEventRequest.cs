/*
 * Carries an event id and an offer id, serialized under those same key names by the extended
 * save-item serializer.
 */
using GameDevWare.Serialization;
using GameDevWare.Serialization.Serializers;

namespace Assets.Scripts.Network.DTOs
{
	[TypeSerializer(typeof(ExtendedSaveItemSerializer<FSMEventRequest>))]
	public class FSMEventRequest
	{
		[ExtendedDataMember("eventId")]
		public string eventId;
		[ExtendedDataMember("offerId")]
		public string offerId;
	}
}
