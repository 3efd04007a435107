/*
 * Marks a window class with the name its window is known by and the layer of the UI canvas it is
 * shown in; the flag and the scene name are the loading settings of the window's prefab, which
 * this build does not have (windows are made when the game asks for them). UIMainController makes
 * the window of a name given here from this class, and puts the windows of the class in that layer.
 */
using System;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public class UIWindowAttribute : Attribute
{
	public UIWindowAttribute(string name, bool preload, UILayer layer, string scene = null)
	{
		Name = name;
		Layer = layer;
	}

	public string Name { get; private set; }

	public UILayer Layer { get; private set; }
}
