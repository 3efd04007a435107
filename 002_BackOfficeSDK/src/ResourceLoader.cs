/*
 * Loads view prefabs by logical key. Each key is mapped to a Resources path through the injected
 * mapper, and one promise is cached per key.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BackOfficeSDK
{
    class ResourceLoader
    {
        readonly IResourceMapper _mapper;
        readonly Dictionary<string, ResourceLoadAsyncRequest<GameObject>> _viewLoadPromises =
            new Dictionary<string, ResourceLoadAsyncRequest<GameObject>>();

        public ResourceLoader(IResourceMapper mapper)
        {
            _mapper = mapper;
        }

        public IPromise<GameObject> LoadAsync(string key)
        {
            ResourceLoadAsyncRequest<GameObject> promise;

            // Later calls with the same key get the same promise, even after completion or a null
            // result. In the mappers shown, an unknown key throws before anything is cached.
            if (!_viewLoadPromises.TryGetValue(key, out promise))
            {
                var path = _mapper.GetResourcePath(key);
                promise = new ResourceLoadAsyncRequest<GameObject>(path);
                promise.Load();
                _viewLoadPromises.Add(key, promise);
            }

            return promise;
        }
    }
}
