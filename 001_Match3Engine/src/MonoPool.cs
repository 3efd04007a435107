/*
 * A pool of UI objects made by a factory: GetObject hands out a pooled one (shown again) or makes a
 * new one, TakeObject puts one back (hidden), ClearPool destroys those waiting in the pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MonoPool<T> where T : MonoBehaviour
{
	private readonly Func<T> _create;

	private readonly Stack<T> _free = new Stack<T>();

	public MonoPool(Func<T> create)
	{
		_create = create;
	}

	public T GetObject()
	{
		T item = null;
		while (item == null && _free.Count > 0)
		{
			item = _free.Pop();
		}
		if (item == null)
		{
			item = _create();
		}
		item.gameObject.SetActive(true);
		return item;
	}

	public void TakeObject(T item)
	{
		if (item == null)
		{
			return;
		}
		item.gameObject.SetActive(false);
		_free.Push(item);
	}

	public void ClearPool()
	{
		while (_free.Count > 0)
		{
			T item = _free.Pop();
			if (item != null)
			{
				UnityEngine.Object.Destroy(item.gameObject);
			}
		}
	}
}
