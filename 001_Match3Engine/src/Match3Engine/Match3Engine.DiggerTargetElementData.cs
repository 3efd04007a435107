/*
 * Level-editor data for a digger cell. Generating it fetches a DiggerElement from the field
 * manager and initializes it with the itemId and power set in the editor. It reads nothing from
 * the cell data and returns -1 as its chip generation id.
 */
using M3Creator;
using Match3Engine;
using Match3Engine.Core;
using UnityEngine;

namespace Match3Engine
{
	public class DiggerTargetElementData : BaseElementData
	{
		public override MonoBehaviour GenerateNewElement(Match3Engine.Core.Element parentElement)
		{
			DiggerElement newElement = GameManager.Match3Module.FieldManager.GetNewElement<DiggerElement>("DiggerElement", parentElement);
			newElement.Initialize(this.itemId, this.power);
			return newElement;
		}

		public override void SetData(Match3Level.CellData cell)
		{
		}

		public override int GetChipGenerationId()
		{
			return -1;
		}

		[M3CreatorField]
		public int itemId;

		[M3CreatorField]
		public int power;
	}
}
