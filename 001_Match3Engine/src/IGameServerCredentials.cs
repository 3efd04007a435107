using UnityEngine;
using System.Security.Cryptography;

/// <summary>
/// Client credentials storage for game server. Store and gives client ids for all social networks, manage used type.
/// </summary>
public interface IGameServerCredentials
{
    /// <summary>
    /// Gets a value indicating whether client is authorized with given authorization type on game server.
    /// </summary>
    /// <param name="authType">Type of authorization.</param>
    /// <returns><c>true</c> if client is authorized; otherwise, <c>false</c>.</returns>
    bool IsAuthorized(GameServerAuthType authType);

    /// <summary>
    /// Gets authorization string as it appears in HTTP Authorization header of the request.
    /// </summary>
    /// <returns>
    /// Authorization token.
    /// </returns>
    /// <param name="authType">Type of authorization.</param>
    string GetAuthorizationString(GameServerAuthType authType);
}
