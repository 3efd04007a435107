/*
 * Holds one roulette's prize sectors, built from settings, and draws one sector at random per
 * spin. The constructor turns each configured sectors set into a list of RouletteSector. Spin
 * picks a set by how many spins the player has used, with the last set reused once the count
 * passes the number of sets. It skips sectors the optional cheat rejects and those with zero
 * weight, then draws one sector in proportion to the remaining weights.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Roulette
{
	/// <summary>
	/// One entry of the cumulative weight table. Spin passes the running sum, not the sector's own
	/// weight, so endRange is an exclusive upper bound.
	/// </summary>
	struct SectorRange
	{
		public readonly RouletteSector sector;
		public readonly int endRange;

		public SectorRange(RouletteSector pSector, int pWeight)
		{
			sector = pSector;
			endRange = pWeight;
		}
	}

	private List<RouletteSector>[] _sectors;
	
	public Roulette(RouletteSettings rs)
	{
		Id = rs.id;
		AnimationSettingsAsset = rs.asset;
		InfoAssetId = rs.info;
		GiftSpins = rs.giftSpins;
		var l = rs.sectorsSets.Length;
		_sectors = new List<RouletteSector>[l];
		for (var i = 0; i < l; i++) {
			_sectors[i] = new List<RouletteSector>();
			foreach (var sd in rs.sectorsSets[i].sectors) {
				_sectors[i].Add(new RouletteSector(sd, 0));
			}
		}
	}

	public string Id { get; private set; }
	
	public string AnimationSettingsAsset { get; private set; }
	
	public string InfoAssetId { get; private set; }

	public int GiftSpins { get; private set; }

	/// <summary>
	/// The in-app product that sells a spin: the store's product keyed by the roulette's id.
	/// </summary>
	public IAPProduct GetIAPProduct()
	{
		return MonoSingleton<IapController>.Instance.ProductsStorage.GetItemByProductKey(Id) as IAPProduct;
	}

	public RouletteSector Spin(SavesData savesData, RouletteCheat cheat = null)
	{
		var summaryWeight = 0;
		var ranges = new List<SectorRange>();
		var spins = savesData.Roulette.SpinsUsed(Id);
		// With three sets, one used spin selects set 0 and five used spins select set 2.
		List<RouletteSector> set = _sectors[Mathf.Min(spins - 1, _sectors.Length - 1)];
		for (var i = 0; i < set.Count; i++) {
			var s = set[i];
			if (cheat != null && !cheat.CheckSector(s)) {
				continue;
			}
			var weight = s.GetActualWeight(Id, savesData);
			if (weight > 0)
			{
				summaryWeight += weight;
				// For weights 5, 0 and 3 the ranges end at 5 and 8, and the zero-weight sector is
				// left out.
				var range = new SectorRange(s, summaryWeight);
				ranges.Add(range);
			}

		}
		// Null when every sector was filtered out or weighted zero.
		if (ranges.Count == 0)
		{
			return null;
		}
		// The integer Range excludes the maximum, so a draw of 0–4 picks the first sector and 5–7
		// the third.
		var random = UnityEngine.Random.Range(0, summaryWeight);
		var result = ranges.FirstOrDefault(x => random < x.endRange).sector;
		return result;
	}
}
