/*
 * Reads a null or undefined token as a new, empty InvitationHistory, so a missing entry gives an
 * object instead of null.
 */
using GameDevWare.Serialization;

public class InvitationHistorySerializer : ExtendedSaveItemSerializer<InvitationHistory>
{
	public override object Deserialize(IJsonReader reader)
	{
		if (reader.Token == JsonToken.Null || reader.Token == JsonToken.Undefined)
		{
			return new InvitationHistory();
		}
		InvitationHistory invitationHistory = base.Deserialize(reader) as InvitationHistory;
		return invitationHistory;
	}
}
