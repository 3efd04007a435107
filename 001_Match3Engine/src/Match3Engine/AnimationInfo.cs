/*
 * Stores a chip's animation clips as a Unity ScriptableObject asset: one named field per clip,
 * plus an array of entries that pair a string key with a clip.
 */
using UnityEngine;
using System;

namespace Match3Engine
{
	public class ChipAnimations : ScriptableObject
	{
		public AnimationClip AppearAnimation;
		public AnimationClip DestroyAnimation;
		public AnimationClip IdleAnimation;
		public AnimationClip FallAnimation;
		public AnimationClip FadeInAnimation;
		public AnimationClip FadeOutAnimation;
		public AnimationClip BumpDownAnimation;
		public AnimationClip LandingAnimation;
		public AnimationClip HintAnimation;
		public AnimationClip LockedAnimation;
		public AnimationClip DefeatAnimation;

		public AnimationInfo[] Animations;

		/// <summary>
		/// Serializable lets Unity save and show each AnimationInfo entry of the Animations array
		/// in the asset.
		/// </summary>
		[Serializable]
		public struct AnimationInfo
		{
			public string hash;
			public AnimationClip clip;
		}

	}
}
