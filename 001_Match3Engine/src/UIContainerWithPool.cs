/*
 * Container variant that draws every element from one UIPool built on elementTemplate. Init must
 * be called before elements are added or cleared.
 */
using UnityEngine;

public abstract class UIContainerWithPool<T, TOrigin> : UIContainer<T, TOrigin> where T : UIObject<TOrigin>, IPoolableObject
{
	public int initialPoolSize;

	public GameObject poolContainer;

	private UIPool<T> _elementsPool;

	public void Init()
	{
		_elementsPool = new UIPool<T>(elementTemplate, elementsRoot, initialPoolSize, poolContainer);
	}

	protected override T GetInstance(TOrigin origin)
	{
		// The origin plays no part in choosing the template here.
		return _elementsPool.Get(true);
	}

	protected override void DestroyInstance(T uiObject)
	{
		_elementsPool.Destroy(uiObject);
	}

	protected override void DestroyAllInstances()
	{
		_elementsPool.DestroyAll();
	}
}
