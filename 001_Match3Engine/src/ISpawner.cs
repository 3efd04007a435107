/*
 * Spawner whose Spawn takes an optional action that defaults to null.
 */
using System;
using UnityEngine;

public interface ISpawner
{
    void Spawn(Action spawnAction = null);
}
