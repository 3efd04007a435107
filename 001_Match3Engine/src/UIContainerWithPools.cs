/*
 * Container variant with one UIPool per template, keyed by the template object's name; subclasses
 * map each origin to such a key. Init builds the pools and must run before elements are added.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class UIContainerWithPools<T, TOrigin> : UIContainer<T, TOrigin> where T : UIObject<TOrigin>, IPoolableObject
{
	public int initialPoolSize;

	public GameObject poolContainer;

	[SerializeField]
	private T[] _templates;

	private Dictionary<string, UIPool<T>> _elementsPools;

	public abstract string GetTemplateKeyByOrigin(TOrigin origin);

	public void Init()
	{
		_elementsPools = new Dictionary<string, UIPool<T>>();
		for (int i = 0; i < _templates.Length; i++)
		{
			// Two templates with the same name make Dictionary.Add throw.
			_elementsPools.Add(_templates[i].name, new UIPool<T>(_templates[i], elementsRoot, initialPoolSize, poolContainer));
		}
	}

	protected override T GetInstance(TOrigin origin)
	{
		string templateKeyByOrigin = GetTemplateKeyByOrigin(origin);
		if (_elementsPools.ContainsKey(templateKeyByOrigin))
		{
			return _elementsPools[templateKeyByOrigin].Get(true);
		}
		// An origin whose key matches no template name ends here.
		throw new KeyNotFoundException();
	}

	protected override void DestroyInstance(T uiObject)
	{
		// The key is worked out again from the element's current Origin, so that origin must still
		// map to the pool the element came from.
		_elementsPools[GetTemplateKeyByOrigin(uiObject.Origin)].Destroy(uiObject);
	}

	protected override void DestroyAllInstances()
	{
		foreach (UIPool<T> value in _elementsPools.Values)
		{
			value.DestroyAll();
		}
	}
}
