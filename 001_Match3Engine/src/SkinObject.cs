/*
 * An object of the start screen that belongs to one thematic skin (its name): the screen shows it
 * only while that skin is the game's (UIStartScreenWindow.SetGameSkin).
 */
using System;
using UnityEngine;

[Serializable]
public class SkinObject
{
	public string name;

	public GameObject gObj;
}
