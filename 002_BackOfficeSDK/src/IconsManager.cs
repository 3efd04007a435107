/*
 * A singleton, added on first use to DorberoIdUnityComponent's game object, that keeps one load
 * request per URL. Repeated calls for a URL get the same promise and share one download. A failed
 * request leaves the cache, so a later call for that URL starts a new download.
 */
using BackOfficeSDK;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace BackOfficeSDK
{
    internal class IconsManager : MonoBehaviour
    {
        public static IconsManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    GameObject go = DorberoIdUnityComponent.Instance.gameObject;
                    _instance = go.AddComponent<IconsManager>();
                }
                return _instance;
            }
        }

        private static IconsManager _instance;
        private Dictionary<string, LoadImageRequest> _requests = new Dictionary<string, LoadImageRequest>();

        public IPromise<LoadImageResponse> LoadIcon(string url)
        {
            // The URL is a Dictionary key, so it must not be null.
            if (!_requests.TryGetValue(url, out LoadImageRequest request))
            {
                request = new LoadImageRequest(url);
                request.Load();

                _requests.Add(url, request);
                // Only rejection removes an entry; successful requests stay cached together with
                // their texture for the lifetime of this component.
                request.Rejected(() =>
                {
                    _requests.Remove(url);
                });
            }
            return request;
        }
    }
}
