/*
 * Reads a SessionsHistory, returning an empty one when the stored token is a string or a boolean.
 */
using GameDevWare.Serialization;

public class SessionsHistorySerializer : ExtendedSaveItemSerializer<SessionsHistory> {

    public override object Deserialize(IJsonReader reader) {

        if (reader.Token == JsonToken.StringLiteral || reader.Token == JsonToken.Boolean) {
            return new SessionsHistory();
        }

        return base.Deserialize(reader);
    }
}
