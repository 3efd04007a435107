/*
 * The root of the game's windows. It sits on the UI canvas (added to its object when there is none),
 * outlives scene loads, and keeps one window per name. GetWindow returns the window of a name; the
 * first time it is asked for, the window is made from its class (the T of GetWindow<T>, else the
 * class that names it with UIWindowAttribute, else a plain window): a new object of that name in the
 * canvas layer of its class, holding the window component (a copy of the window's prefab where one
 * ships under Resources/Windows), hidden until the game opens it. A window
 * first asked for by name alone takes its class when it is asked for with one. Child popups and
 * windows loaded from prefabs are kept under their names too. NotifyActiveWindows passes a UI event
 * to the windows that are shown, and the escape (back) key reaches the top shown window unless
 * BlockEscapeButton is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIMainController : MonoSingleton<UIMainController>
{
	public Transform poolContainer;

	private readonly Dictionary<string, UIBaseWindow> _windows = new Dictionary<string, UIBaseWindow>();

	private readonly Dictionary<UILayer, Transform> _layers = new Dictionary<UILayer, Transform>();

	private static Dictionary<string, Type> _namedWindowTypes;

	private Canvas _canvas;

	public bool BlockEscapeButton { get; set; }

	public UIGameWindow MainUIDialog
	{
		get { return GetWindow<UIGameWindow>(UIWindowType.GameUI.ToString()); }
	}

	protected override void Init()
	{
		DontDestroyOnLoad(gameObject);
		_canvas = GetComponent<Canvas>();
		if (_canvas == null)
		{
			_canvas = gameObject.AddComponent<Canvas>();
		}
		foreach (UILayer layer in Enum.GetValues(typeof(UILayer)))
		{
			GameObject layerObject = new GameObject(layer.ToString(), typeof(RectTransform));
			RectTransform rect = (RectTransform)layerObject.transform;
			rect.SetParent(transform, false);
			rect.anchorMin = Vector2.zero;
			rect.anchorMax = Vector2.one;
			rect.sizeDelta = Vector2.zero;
			_layers[layer] = rect;
		}
	}

	public Canvas GetUICanvas()
	{
		return _canvas;
	}

	public T GetWindow<T>(string name) where T : UIBaseWindow
	{
		UIBaseWindow window = FindWindow(name);
		if (window != null && !(window is T) && typeof(T).IsSubclassOf(window.GetType()))
		{
			_windows.Remove(name);
			Destroy(window.gameObject);
			window = null;
		}
		if (window == null && !typeof(T).IsAbstract)
		{
			window = MakeWindow(name, typeof(T));
		}
		return window as T;
	}

	public UIBaseWindow GetWindow(string name)
	{
		UIBaseWindow window = FindWindow(name);
		if (window == null)
		{
			Type type;
			window = MakeWindow(name, NamedWindowTypes().TryGetValue(name, out type) ? type : typeof(UIBaseWindow));
		}
		return window;
	}

	public bool HasWindow(string name)
	{
		return FindWindow(name) != null;
	}

	// Makes the window of the prefab once (by its nameId), as a child popup of the parent when there
	// is one, and returns its name; null when the prefab holds no window.
	public string LoadWindowByPrefab(GameObject prefab, bool dependent, UIBaseWindow parent)
	{
		UIBaseWindow source = prefab != null ? prefab.GetComponent<UIBaseWindow>() : null;
		if (source == null)
		{
			return null;
		}
		if (!HasWindow(source.nameId))
		{
			if (parent != null)
			{
				parent.AddChildPopupByPrefab(source, dependent);
			}
			else
			{
				UIBaseWindow window = Instantiate(source, LayerOf(source.GetType()), false);
				window.nameId = source.nameId;
				window.name = source.nameId;
				Register(window);
				window.Prepare();
			}
		}
		return source.nameId;
	}

	public void NotifyActiveWindows(UIEventsArgs args)
	{
		foreach (UIBaseWindow window in _windows.Values.ToList())
		{
			if (window != null && window.gameObject.activeInHierarchy)
			{
				window.ReceiveUIEvents(args);
			}
		}
	}

	internal void Register(UIBaseWindow window)
	{
		_windows[window.nameId ?? string.Empty] = window;
	}

	private void Update()
	{
		if (!BlockEscapeButton && Input.GetKeyDown(KeyCode.Escape))
		{
			UIBaseWindow window = TopWindow();
			if (window != null)
			{
				window.TryCloseWindowByEscapeButton();
			}
		}
	}

	// The shown window drawn over the others: the last one of the highest layer that has one.
	private UIBaseWindow TopWindow()
	{
		foreach (UILayer layer in Enum.GetValues(typeof(UILayer)).Cast<UILayer>().Reverse())
		{
			Transform root = _layers[layer];
			for (int i = root.childCount - 1; i >= 0; i--)
			{
				UIBaseWindow window = root.GetChild(i).GetComponent<UIBaseWindow>();
				if (window != null && window.IsWindowVisible())
				{
					return window;
				}
			}
		}
		return null;
	}

	private UIBaseWindow FindWindow(string name)
	{
		UIBaseWindow window;
		if (_windows.TryGetValue(name, out window) && window != null)
		{
			return window;
		}
		return null;
	}

	private UIBaseWindow MakeWindow(string name, Type type)
	{
		// A window whose prefab ships (Resources/Windows/<name>) is made from it.
		GameObject prefab = Resources.Load<GameObject>("Windows/" + name);
		UIBaseWindow source = prefab != null ? prefab.GetComponent(type) as UIBaseWindow : null;
		if (source != null)
		{
			UIBaseWindow copy = Instantiate(source, LayerOf(type), false);
			copy.nameId = name;
			copy.name = name;
			Register(copy);
			copy.Prepare();
			return copy;
		}
		GameObject windowObject = new GameObject(name, typeof(RectTransform));
		RectTransform rect = (RectTransform)windowObject.transform;
		rect.SetParent(LayerOf(type), false);
		rect.anchorMin = Vector2.zero;
		rect.anchorMax = Vector2.one;
		rect.sizeDelta = Vector2.zero;
		UIBaseWindow window = (UIBaseWindow)windowObject.AddComponent(type);
		window.nameId = name;
		Register(window);
		window.Prepare();
		return window;
	}

	private Transform LayerOf(Type type)
	{
		UIWindowAttribute attribute = (UIWindowAttribute)Attribute.GetCustomAttribute(type, typeof(UIWindowAttribute), false);
		return _layers[attribute != null ? attribute.Layer : UILayer.MiddleWindow];
	}

	private static Dictionary<string, Type> NamedWindowTypes()
	{
		if (_namedWindowTypes == null)
		{
			_namedWindowTypes = new Dictionary<string, Type>();
			foreach (Type type in typeof(UIBaseWindow).Assembly.GetTypes())
			{
				UIWindowAttribute attribute = (UIWindowAttribute)Attribute.GetCustomAttribute(type, typeof(UIWindowAttribute), false);
				if (attribute != null && typeof(UIBaseWindow).IsAssignableFrom(type) && !type.IsAbstract)
				{
					_namedWindowTypes[attribute.Name] = type;
				}
			}
		}
		return _namedWindowTypes;
	}
}
