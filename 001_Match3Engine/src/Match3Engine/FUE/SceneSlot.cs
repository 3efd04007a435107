/*
 * A slot of the board that a tutorial step points at, with its place in the world and on the UI.
 */
using UnityEngine;

namespace Match3Engine.FUE
{
	public class SceneSlot
	{
		public Slot Slot { get; private set; }

		public SceneSlot(Slot slot)
		{
			Slot = slot;
		}

		public Vector3 SlotWorldPosition
		{
			get { return Slot.transform.position; }
		}

		public Vector3 SlotPositionUI
		{
			get { return FieldCamera.WorldToScreenPoint(SlotWorldPosition); }
		}

		public Vector3 SlotPosition
		{
			get { return SlotPositionUI; }
		}
	}
}
