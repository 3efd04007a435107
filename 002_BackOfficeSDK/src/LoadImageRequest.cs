/*
 * A promise that downloads a texture with UnityWebRequest and resolves with the URL and texture,
 * or rejects on a network or HTTP error. Nothing happens until Load is called, and it is called
 * once per request by the icon cache.
 */
using UnityEngine;
using BackOfficeSDK;
using Object = System.Object;
using UnityEngine.Networking;

namespace BackOfficeSDK
{
    internal class LoadImageRequest : Promise<LoadImageResponse>
    {
        private readonly string url;

        public LoadImageRequest(string url)
        {
            this.url = url;
        }

        public void Load()
        {
            UnityWebRequest request = UnityWebRequestTexture.GetTexture(url);
            // The timeout is in seconds. A request that runs out of time fails and leads to
            // Reject.
            request.timeout = 60;
            UnityWebRequestAsyncOperation operation = request.SendWebRequest();
            operation.completed += AsyncOperationCompleted;
        }

        private void AsyncOperationCompleted(AsyncOperation asyncOperation)
        {
            // Unsubscribes before handling, so the handler runs at most once per operation.
            asyncOperation.completed -= AsyncOperationCompleted;
            // The completed operation is always the one started in Load, so this cast gives that
            // operation's web request.
            UnityWebRequestAsyncOperation requestAsyncOperation = (Object)asyncOperation as UnityWebRequestAsyncOperation;
            UnityWebRequest request = requestAsyncOperation.webRequest;
            if (request.isNetworkError || request.isHttpError)
            {
                request.Dispose();
                Reject();
            }
            else
            {
                Texture2D texture = DownloadHandlerTexture.GetContent(request);
                request.Dispose();
                LoadImageResponse response = new LoadImageResponse(url, texture);
                Resolve(response);
            }
        }
    }
}
