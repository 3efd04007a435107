/*
 * The assets of a combined special offer: its own (popup, texts) and those of each of its packs, in
 * the order of the offer's packs.
 */
using UnityEngine;

public class CombinedSpecialOfferSO : SpecialOfferSO
{
	[SerializeField]
	private SpecialOfferSO[] _packs = new SpecialOfferSO[0];

	public SpecialOfferSO GetPackSO(int index)
	{
		return _packs[index];
	}
}
