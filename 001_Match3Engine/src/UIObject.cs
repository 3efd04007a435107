/*
 * An element of a list in the UI that shows one object of the game (its origin). Setting Origin
 * calls OnOriginSet, where the element fills its texts and images from it.
 */
using UnityEngine;

public abstract class UIObject<T> : MonoBehaviour
{
	private T _origin;

	public virtual T Origin
	{
		get { return _origin; }
		set
		{
			_origin = value;
			OnOriginSet();
		}
	}

	protected virtual void OnOriginSet()
	{
	}
}
