/*
 * Keeps, for each character name, a list of action file names, and later replays them onto that
 * character's AI. Files are added in order and without duplicates, so a replay queues each one
 * once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.AI
{
	public class AIActions
	{
		public Dictionary<string, List<string>> ActionsPool = new Dictionary<string, List<string>>();

		public void AddActionsToPool(string characterName, string fileName)
		{
			if (!this.ActionsPool.ContainsKey(characterName))
			{
				this.ActionsPool.Add(characterName, new List<string>());
			}

			// Contains check makes a repeated add a no-op.
			if (!this.ActionsPool[characterName].Contains(fileName))
			{
				this.ActionsPool[characterName].Add(fileName);
			}
		}

		public void ReplayActions(string characterName)
		{
			// Returns quietly if the name was never added, the character is not found or it has no
			// AI; otherwise stages each file in insertion order at default priority.
			if (this.ActionsPool.ContainsKey(characterName))
			{
				var character = GameController.Instance.Characters.GetCharacterByName(characterName);
				if (character == null) return;
				var mainCharacterAI = character.CharacterAI;
				if (mainCharacterAI == null) return;

				foreach (string fileName in this.ActionsPool[characterName])
				{
					mainCharacterAI.AddActionStage(fileName, false, ActionPriorityWeight.Default);
				}
			}
		}
	}
}
