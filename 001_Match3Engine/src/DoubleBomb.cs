/*
 * The ice-cream box (a bomb of id 27): a bomb that goes off twice; Charge is the blast it is at
 * (1 for the first), as the daily tasks count it. Each blast hits its own slot and the four beside
 * it, once a move; the second leaves the board. A box chosen before a level stands on its board at
 * the start (LevelLoadController).
 */
using System.Collections;
using System.Collections.Generic;
using Match3Engine;
using UnityEngine;

public class DoubleBomb : Bomb
{
	public const int ICECREAM_BOX_ID = 27;

	public int Charge;

	protected override bool DoExplode()
	{
		if (destroing || _birth == SessionAssistant.Instance.EventCount)
		{
			return false;
		}
		Charge++;
		_birth = SessionAssistant.Instance.EventCount;
		destroing = Charge >= 2;
		StartCoroutine(Blast());
		return true;
	}

	private IEnumerator Blast()
	{
		List<BoostManager.SlotDistance> slotList = new List<BoostManager.SlotDistance>();
		BoostManager.Instance.GetExplosionMapForBombRocket(parentSlot.x, parentSlot.y, 0, slotList);
		float maxDelay = 0f;
		foreach (BoostManager.SlotDistance item in slotList)
		{
			float delay;
			bool isBomb;
			ProcessSlotDistance(item, out delay, out isBomb);
			maxDelay = Mathf.Max(maxDelay, delay);
		}
		yield return new WaitForSeconds(maxDelay);
		foreach (BoostManager.SlotDistance item in slotList)
		{
			item.slot.waitChip = false;
		}
		if (destroing)
		{
			DestroyChip();
		}
	}
}
