/*
 * Template that builds a fresh AnimationAction on each request, copying its settings and picking
 * one animation at random from the list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Actions
{
	public class AnimationRandomAction : ScActionBase
	{
		public string CharacterName;
		public List<string> Animations = new List<string>();
		public int DirectionToLook;
		public bool PlayInReverse;

		public override ScActionBase GetAction(Quests.Quest ParentQuest)
		{
			var act = ScriptableObject.CreateInstance<AnimationAction>();
			act.CharacterName = CharacterName;
			if (Animations.Count > 0)
			{
				// Random.Range with int bounds excludes the max, so a 3-entry list yields index 0,
				// 1 or 2; an empty list or empty entry leaves Animation unset.
				var anim = Animations[Random.Range(0, Animations.Count)];
				if (!string.IsNullOrEmpty(anim))
				{
					act.Animation = anim;
				}
			}

			act.DirectionToLook = DirectionToLook;
			act.PlayInReverse = PlayInReverse;
			act.DoNotWaitForFinish = this.DoNotWaitForFinish;
			act.ParentQuest = ParentQuest;

			return act;
		}
	}
}
