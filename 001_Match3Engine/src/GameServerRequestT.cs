/*
 * Generic request variant with a typed data callback and a timeout value, and no response data
 * type.
 */
using BestHTTP;

public abstract class GameServerRequest<T>
{
	public string path;

	public GameServerDataCallback<T> callback;

	public float timeOut;
}
