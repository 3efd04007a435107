/*
 * Promise that starts an asynchronous Resources load when Load is called and resolves with the
 * loaded asset once Unity reports completion.
 */
using UnityEngine;

namespace BackOfficeSDK
{
    class ResourceLoadAsyncRequest<T> : Promise<T> where T : Object
    {
        readonly string path;

        public ResourceLoadAsyncRequest(string path) { this.path = path; }

        public void Load()
        {
            ResourceRequest resourceRequest = Resources.LoadAsync<T>(path);

            resourceRequest.completed += RequestCompleted;
        }

        void RequestCompleted(AsyncOperation asyncOperation)
        {
            asyncOperation.completed -= RequestCompleted;
            ResourceRequest request = asyncOperation as ResourceRequest;
            // The as-cast yields null when nothing exists at the path or the asset is not a T, so
            // the promise then resolves with null.
            Resolve(request.asset as T);
        }
    }
}
