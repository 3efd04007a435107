/*
 * Base of the game's managers: one component of type T. Instance returns the one that woke first,
 * else one found among the active objects, else a new object named after T that holds a new one.
 * The first instance runs Init from Awake; a later copy destroys itself. HasInstance tells whether
 * one is there without creating it.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				T found = FindObjectOfType<T>();
				if (found == null)
				{
					found = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				found.Register();
			}
			return _instance;
		}
	}

	public static bool HasInstance
	{
		get { return _instance != null; }
	}

	protected virtual void Awake()
	{
		if (_instance != null && _instance != this)
		{
			Destroy(this);
			return;
		}
		Register();
	}

	private void Register()
	{
		if (_instance == this)
		{
			return;
		}
		_instance = (T)this;
		Init();
	}

	protected virtual void Init()
	{
	}
}
