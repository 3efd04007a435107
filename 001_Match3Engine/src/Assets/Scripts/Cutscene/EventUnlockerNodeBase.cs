/*
 * Base for quest nodes that supply an info text and a sprite.
 */
using UnityEngine;

namespace Assets.Scripts.Cutscene
{
	public abstract class EventUnlockerNodeBase : Node
	{
		public abstract string GetInfoText();
		public abstract Sprite GetSprite();
	}
}
