/*
 * Reuses components by treating an inactive game object as free, so there is no separate free
 * list. Anything that deactivates a pooled object elsewhere also frees it. Getting an object
 * reparents and activates the first inactive one, or creates a new one through the factory.
 * Freeing only deactivates the object and keeps its parent. Lookups and counts skip inactive
 * objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BackOfficeSDK
{
    [Serializable]
    internal class ObjectPool<T> where T : Component
    {
        private List<T> _pooledObjects = new List<T>();

        /// <summary>
        /// Receives the requested parent. The pool does not activate what it returns, so a new
        /// object's active state is up to this function.
        /// </summary>
        private readonly Func<Transform, T> _createObjectFunction;

        public ObjectPool(Func<Transform, T> createObjectFunction)
        {
            _createObjectFunction = createObjectFunction;
        }

        public T GetFreeOrCreateNew(Transform parent)
        {
            for (int i = 0; i < _pooledObjects.Count; i++)
            {
                if (IsFree(_pooledObjects[i]))
                {
                    // SetParent without a second argument keeps the world position, so callers
                    // place the reused object themselves if needed.
                    _pooledObjects[i].transform.SetParent(parent);
                    _pooledObjects[i].gameObject.SetActive(true);
                    return _pooledObjects[i];
                }
            }

            T newItem = _createObjectFunction(parent);
            // New objects are always tracked; an object the factory returns inactive counts as
            // free straight away.
            _pooledObjects.Add(newItem);
            return newItem;
        }

        public void FreeAll()
        {
            for (int i = 0; i < _pooledObjects.Count; i++)
            {
                FreeObject(_pooledObjects[i]);
            }
        }

        public void FreeObject(T obj)
        {
            obj.gameObject.SetActive(false);
        }

        public T FindActiveObject(Predicate<T> predicate)
        {
            for (int i = 0; i < _pooledObjects.Count; i++)
            {
                T obj = _pooledObjects[i];
                if (IsFree(obj) == false)
                {
                    if (predicate(_pooledObjects[i]))
                    {
                        return _pooledObjects[i];
                    }
                }
            }
            return null;
        }

        public int GetActiveObjectsCount()
        {
            int count = 0;
            for (int i = 0; i < _pooledObjects.Count; i++)
            {
                T obj = _pooledObjects[i];
                if (IsFree(obj) == false)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Returns the live internal list, free objects included, so changing the pool while
        /// enumerating it will break the enumeration.
        /// </summary>
        public IEnumerable<T> GetAll()
        {
            return _pooledObjects;
        }

        private bool IsFree(T obj)
        {
            return !obj.gameObject.activeSelf;
        }
    }
}
