/*
 * A list in the UI: one element (a UIObject) for each object added, kept and found again by the
 * object's key (GetKey). GetInstance makes an element from elementTemplate, DestroyInstance and
 * DestroyAllInstances remove them; a subclass may take them from a pool instead. Elements go under
 * elementsRoot, or under specialRoot when asked. UpdateContainer marks the list for a layout
 * rebuild after it changed; a controlled layout of the list is calculated by its owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public abstract class UIContainer<T, TOrigin> : MonoBehaviour where T : UIObject<TOrigin>
{
	public T elementTemplate;

	public Transform elementsRoot;

	public Transform specialRoot;

	public ControlledLayout.UIControlledLayout layout;

	private readonly Dictionary<string, T> _elements = new Dictionary<string, T>();

	protected abstract string GetKey(TOrigin origin);

	protected virtual T Add(TOrigin origin, bool spamToSpecialRoot = false)
	{
		T element = GetInstance(origin);
		element.transform.SetParent(spamToSpecialRoot && specialRoot != null ? specialRoot : elementsRoot, false);
		element.gameObject.SetActive(true);
		element.Origin = origin;
		_elements[GetKey(origin)] = element;
		return element;
	}

	protected bool Contains(TOrigin origin)
	{
		return _elements.ContainsKey(GetKey(origin));
	}

	protected T GetByOrigin(TOrigin origin)
	{
		T element;
		_elements.TryGetValue(GetKey(origin), out element);
		return element;
	}

	public Dictionary<string, T> GetAllItems()
	{
		return _elements;
	}

	public void Foreach(Action<T> action)
	{
		foreach (T element in _elements.Values.ToList())
		{
			action(element);
		}
	}

	protected void Clear()
	{
		DestroyAllInstances();
		_elements.Clear();
	}

	public virtual void UpdateContainer()
	{
		RectTransform root = elementsRoot as RectTransform;
		if (root != null)
		{
			LayoutRebuilder.MarkLayoutForRebuild(root);
		}
	}

	protected virtual T GetInstance(TOrigin origin)
	{
		return Instantiate(elementTemplate, elementsRoot, false);
	}

	protected virtual void DestroyInstance(T uiObject)
	{
		Destroy(uiObject.gameObject);
	}

	protected virtual void DestroyAllInstances()
	{
		foreach (T element in _elements.Values.ToList())
		{
			if (element != null)
			{
				DestroyInstance(element);
			}
		}
	}
}
