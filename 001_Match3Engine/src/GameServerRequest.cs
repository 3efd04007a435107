/*
 * Base request carrying a server path, a completion callback and the expected response shape,
 * which defaults to a JSON object.
 */
using BestHTTP;

public abstract class GameServerRequest
{
	public string path;

	public GameServerCallback callback;

	public GameServerResponseDataType responseDataType = GameServerResponseDataType.JSONClass;
}
