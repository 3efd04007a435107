/*
 * Spaces spawn actions apart. An action runs at once if more than a freshly drawn interval has
 * passed since the last spawn. Otherwise it is delayed by that interval times the number of
 * actions already waiting, so queued spawns fan out: with an interval of 3 and a second waiting
 * action, the delay is 6 s.
 */
using System;
using Match3Engine;
using UnityEngine;

public class PassersSpawner : ISpawner
{
	public PassersSpawner(int minSpawnDelay, int maxSpawnDelay)
	{
		this._spawnInterval = new MinMaxValueInt(minSpawnDelay, maxSpawnDelay);
	}

	public void Spawn(Action spawnAction = null)
	{
		if (spawnAction != null)
		{
			int random = this._spawnInterval.GetRandom();
			if (Time.time - this._lastSpawnTime > (float)random)
			{
				this._lastSpawnTime = Time.time;
				spawnAction();
			}
			else
			{
				this._invokeCount++;
				int num = random * this._invokeCount;
				InvokeHelper.Invoke(delegate
				{
					this._lastSpawnTime = Time.time;
					this._invokeCount--;
					spawnAction();
				}, (float)num, false);
			}
		}
	}

	private MinMaxValueInt _spawnInterval;

	private float _lastSpawnTime;

	private int _invokeCount;
}
