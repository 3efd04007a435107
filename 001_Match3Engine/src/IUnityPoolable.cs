/*
 * Unity-side poolable that exposes its GameObject and a settable despawn callback.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public interface IUnityPoolable : IPoolable
{
    Action DespawnAction { get; set; }
    GameObject gameObject { get; }
}
