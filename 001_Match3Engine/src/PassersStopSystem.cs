/*
 * Trigger area that holds every character entering while the character named "Alice" is inside.
 * Characters that were already inside when she entered keep moving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CharacterSystem;
using UnityEngine;

public class PassersStopSystem : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		BaseCharacter component = other.GetComponent<BaseCharacter>();
		if (component != null && !this.charsIn.Contains(component))
		{
			this.charsIn.Add(component);
			// The entering character is added first, so when "Alice" enters she is found but is
			// herself exempt.
			if (this.charsIn.FirstOrDefault((BaseCharacter x) => x.characterName.Equals("Alice")) != null && !component.characterName.Equals("Alice"))
			{
				component.MovementController.CanMove = false;
			}
		}
	}

	private void OnTriggerExit(Collider other)
	{
		BaseCharacter component = other.GetComponent<BaseCharacter>();
		if (component != null && this.charsIn.Contains(component))
		{
			if (component.characterName.Equals("Alice"))
			{
				// When "Alice" leaves, everyone who was held is released. The list is then
				// cleared, so characters still inside are no longer tracked.
				this.charsIn.Remove(component);
				foreach (BaseCharacter baseCharacter in this.charsIn)
				{
					baseCharacter.MovementController.CanMove = true;
				}
				this.charsIn.Clear();
				return;
			}
			this.charsIn.Remove(component);
		}
	}

	private List<BaseCharacter> charsIn = new List<BaseCharacter>();
}
