/*
 * Shared types for game server calls: the kinds of credentials, callbacks for plain and typed
 * responses, the format of the response body and its status, textual status and numeric error
 * codes, and the result of a server time request. The status enum tells apart a failed web
 * request, a game error, success and a local parse failure. GameServerTimerResult pairs a timer
 * status with an int value, and the timer status says whether that value can be relied on.
 */
using GameDevWare.Serialization;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Credentials which can be used to address requests to game server.
/// </summary>
public enum GameServerAuthType
{
    /// <summary>
    /// DeviceID-based anonymous registration.
    /// </summary>
    Device,

    /// <summary>
    /// Facebook-based registration.
    /// </summary>
    Facebook,

    /// <summary>
    /// Access token-based authorization.
    /// </summary>
    Bearer,

    /// <summary>
    /// Session token-based authorization.
    /// </summary>
    Session
}
/// <summary>
/// Callback for game server response.
/// </summary>
/// <param name="response">Game server response.</param>
public delegate void GameServerCallback(GameServerResponse response);

/// <summary>
/// Callback for game server response with typed data.
/// </summary>
/// <param name="response">Game server response.</param>
public delegate void GameServerDataCallback<T>(GameServerResponse<T> response);

/// <summary>
/// Serialization data type of response.
/// </summary>
public enum GameServerResponseDataType
{
    /// <summary>
    /// Empty response.
    /// </summary>
    Empty,

    /// <summary>
    /// Response with JSONClass object.
    /// </summary>
    JSONClass,

    /// <summary>
    /// Response with JSONArray object.
    /// </summary>
    JSONArray
}

/// <summary>
/// Game server responses status codes.
/// </summary>
public enum GameServerResponseStatus
{
    /// <summary>
    /// Given when www request to remote server fails.
    /// </summary>
    WWWError,

    /// <summary>
    /// Given when data is corrupted.
    /// </summary>
    GameError,

    /// <summary>
    /// OK.
    /// </summary>
    Ok,

    /// <summary>
    /// Given when internal error in code during data parsing.
    /// </summary>
    ParseError,

    /// <summary>
    /// The request to the remote server failed: the names that the tournaments' windows give WWWError.
    /// </summary>
    NetworkError = WWWError,
    OfflineError = WWWError
}

/// <summary>
/// Holds the ok and error status texts and numeric error codes; as const values, they are compiled
/// into callers.
/// </summary>
public static class GameServerResponseStatuses
{
    /// <summary>
    /// Textual representation if "OK" status.
    /// </summary>
    public const string STATUS_OK = "ok";

    /// <summary>
    /// Textual representation if "game mistake" status.
    /// </summary>
    public const string STATUS_ERROR = "error";
    public const int INVALID_TOKEN_ERROR_CODE = 3;
    public const int INVALID_SIGNATURE_ERROR_CODE = 4;
    /// <summary>
    /// The mismatch code is 100, well apart from the token and signature codes 3 and 4, so a check
    /// for one code does not catch the others.
    /// </summary>
    public const int MISMATCH_ERROR_CODE = 100;
}
/// <summary>
/// Holds result of server timer request
/// </summary>
public struct GameServerTimerResult 
{
    /// <summary>
    /// NotConnected is the enum's first member, so a default GameServerTimerResult has status
    /// NotConnected and value 0.
    /// </summary>
    public GameServerTimerStatus status;
    public int value;
}

/// <summary>
/// Describes state of server timer
/// </summary>
public enum GameServerTimerStatus 
{
    NotConnected, //< No time result received at this moment
    Reliable, //< Time result is reliable and has local only session nonce
    NotReliable, //< Result is not reliable and has no local only session nonce
}
