/*
 * Response shapes. The untyped response holds the status, error details, the raw string and the
 * parsed JSON as an object or an array. The typed response wraps a status, code and message around
 * data of type T.
 */
using BestHTTP;
using SimpleJSON;

public class GameServerResponse
{
	public GameServerResponseStatus status;

	public string gameErrorMessage;

	public int errorCode;

	public string responseString;

	public GameServerResponseDataType dataType;

	public JSONClass data;

	public JSONArray arrayData;
}

public class GameServerResponse<T>
{
	public GameServerResponseStatus status;

	public string responseString;

	public ResponseData<T> responseData;

	public string debugRequestPath;
}

public class ResponseData<T>
{
	public string status;

	public T data;

	public string message;

	public int code;
}
