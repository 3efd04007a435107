/*
 * A serialized list of weighted items whose weights are copied into a cached array on the first
 * draw. RandFuncs.Sample then picks an index from that array.
 */
using System;
using System.Collections.Generic;
using Match3Engine;
using UnityEngine;

[Serializable]
public class WeightedCollection<T> where T : IWeightObject
{
	public List<T> Collection
	{
		get
		{
			return this._collection;
		}
		protected set
		{
			this._collection = value;
		}
	}

	private void Init()
	{
		this._weights = new float[this.Collection.Count];
		for (int i = 0; i < this.Collection.Count; i++)
		{
			this._weights[i] = this.Collection[i].Weight;
		}
	}

	public T GetRandomWeightedItem()
	{
		// The cache is rebuilt only when it is missing or empty, so later changes to the list or
		// to the weights go unseen. An empty list rebuilds the cache on every call.
		if (this._weights == null || this._weights.Length == 0)
		{
			this.Init();
		}
		return this.Collection[RandFuncs.Sample(this._weights)];
	}

	public T GetRandomWeightedItem(out int randIndex)
	{
		if (this._weights == null || this._weights.Length == 0)
		{
			this.Init();
		}
		randIndex = RandFuncs.Sample(this._weights);
		return this.Collection[randIndex];
	}

	public T GetRandomItem()
	{
		if (this._weights == null || this._weights.Length == 0)
		{
			this.Init();
		}
		// Ignores the weights, yet still builds the cache.
		return this.Collection[RandFuncs.RndRange(this.Collection.Count)];
	}

	[NonSerialized]
	private float[] _weights;

	[SerializeField]
	private List<T> _collection = new List<T>();
}
