/*
 * Serializable data for a list of bubble texts, each a key paired with a float duration.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Actions
{
	[Serializable]
	public struct BubbleStruct
	{
		public List<BubbleStructContent> bubbleTexts;
	}

	[Serializable]
	public struct BubbleStructContent
	{
		public string key;
		public float duration;
	}
}
