/*
 * Sprites in numbered groups (an item's art in each colour, one group a variant): GetSpriteGroup
 * returns the group at that index, or of that name (a state's art), the default group is the first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "SpriteCollection", menuName = "Scriptable Objects/SpriteCollection")]
public class SpriteCollection : ScriptableObject
{
	[Serializable]
	public class SpriteGroup
	{
		public string name;
		public Sprite[] sprites = new Sprite[0];
	}

	[SerializeField] private List<SpriteGroup> _groups = new List<SpriteGroup>();

	public SpriteGroup GetSpriteGroup(int index)
	{
		return index >= 0 && index < _groups.Count ? _groups[index] : null;
	}

	public SpriteGroup GetSpriteGroup(string groupName)
	{
		return _groups.Find(x => x.name == groupName);
	}

	public SpriteGroup GetDefaultSpriteGroup()
	{
		return GetSpriteGroup(0);
	}
}
