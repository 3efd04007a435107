/*
 * Contract for the body format of game server traffic. It supplies the Content-Type header and
 * turns an object into bytes for a POST, and reads a finished Unity WWW request back as a string
 * or a typed object. The header and the encoding come from the same implementation, so changing
 * the format changes them together.
 */
using System;
using GameDevWare.Serialization;
using UnityEngine;

/// <summary>
/// Incapsulates client content formats.
/// </summary>
public interface IGameServerContentType
{
    /// <summary>
    /// Gets string value of Content-Type header.
    /// </summary>
    /// <returns>String value of Content-Type header.</returns>
    string GetContentTypeHeader();

    /// <summary>
    /// Converts specified object into byte representation for POSTing it to the server.
    /// </summary>
    /// <typeparam name="T">Type of object to convert.</typeparam>
    /// <param name="postData">Object to convert.</param>
    /// <returns>
    /// Object converted to its byte-array byte representation.
    /// </returns>
    byte[] GetBytes<T>(T postData);

    /// <summary>
    /// Converts server service response to simple string.
    /// </summary>
    /// <param name="www">Object containing WWW result of the request.</param>
    /// <returns>
    /// Converted websocket response as a simple string.
    /// </returns>
    string GetResponseString(WWW www);

    /// <summary>
    /// Typed counterpart of GetResponseString; the caller picks the result type.
    /// </summary>
    T GetResponse<T>(WWW www);
}
