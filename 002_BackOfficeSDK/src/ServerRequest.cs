/*
 * Base of the SDK's HTTP requests. Each Send makes a new request (so a retry sends again) with the
 * given User-Agent and, for a POST, a JSON body, on the SDK's persistent object. The server answers
 * {"data": ...} or {"error": {"code": ..., "msg": ...}}; a network or HTTP failure, or an answer that
 * can't be read, is an error without a client error. Requests and answers go to the logger, if any.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace BackOfficeSDK
{
    internal abstract class ServerRequest<TResp> : IServerRequest<TResp>
    {
        private readonly string _url;
        private readonly string _userAgent;
        private readonly ILogger _logger;

        protected ServerRequest(string url, string userAgent, ILogger logger)
        {
            _url = url;
            _userAgent = userAgent;
            _logger = logger;
        }

        /// <summary>
        /// The JSON body of the request, or null for a GET.
        /// </summary>
        protected abstract string GetBody();

        public IPromise<ServerResponse<TResp>> Send()
        {
            var promise = new Promise<ServerResponse<TResp>>();
            DorberoIdUnityComponent.Instance.StartCoroutine(SendRoutine(promise));
            return promise;
        }

        private IEnumerator SendRoutine(Promise<ServerResponse<TResp>> promise)
        {
            string body = GetBody();
            _logger?.LogDebug($"Request {_url}\n{body}");

            var headers = new Dictionary<string, string>
            {
                {"User-Agent", _userAgent},
                {"Content-Type", "application/json"}
            };
            var www = new WWW(_url, body != null ? Encoding.UTF8.GetBytes(body) : null, headers);
            yield return www;

            promise.Resolve(ReadResponse(www));
            www.Dispose();
        }

        private ServerResponse<TResp> ReadResponse(WWW www)
        {
            if (www.error != null)
            {
                _logger?.LogError($"Response {_url}\n{www.error}");
                return new ServerResponse<TResp> {isError = true};
            }

            string text = www.text;
            _logger?.LogDebug($"Response {_url}\n{text}");
            try
            {
                JObject answer = JObject.Parse(text);
                JToken error = answer["error"];
                if (error != null && error.Type != JTokenType.Null)
                {
                    return new ServerResponse<TResp> {isError = true, internalClientError = error.ToObject<ErrorData>()};
                }

                JToken data = answer["data"];
                return new ServerResponse<TResp>
                {
                    data = data != null && data.Type != JTokenType.Null ? data.ToObject<TResp>() : default
                };
            }
            catch (Exception e)
            {
                _logger?.LogError($"Response {_url} can't be read: {e.Message}");
                return new ServerResponse<TResp> {isError = true};
            }
        }
    }
}
