/*
 * Pooling contracts: enter and exit callbacks for pooled items, and reset and init hooks for
 * poolable objects.
 */
using UnityEngine;

public interface IPoolable
{
    void OnPoolEnter();
    void OnPoolExit();
}

public interface IPoolableObject
{
    void Reset();
    void InitPool();
}
