/*
 * The sprites of a location's atlas, among which the location's designer tools find sprites by name.
 */
using UnityEngine;

public class LocationSpriteMapper : ScriptableObject
{
	public Sprite[] _sprites = new Sprite[0];
}
