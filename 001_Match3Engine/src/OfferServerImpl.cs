/*
 * Wraps one server-sent offer record as an IOffer, copying the record's fields in the constructor
 * and linking every pack to the shared segment dictionary. IsAvailable joins three checks: the
 * offer has not expired, the player has reached its minimum level, and GetActivePacks returns at
 * least one pack. A pack is active when its segments match and, for one-time offers, it has not
 * been bought under its OfferVersion. UpdatePacks writes that version into each pack, so the
 * purchase check depends on it having run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using UnityEngine;
public class OfferServerImpl : IOffer
{
	public OfferServerImpl(ServerOfferDto dto, IDictionary<string, IOfferSegment> segmentsDto)
	{
		this._priority = dto.priority;
		this._assetsName = dto.assetsName;
		this._placements = dto.placements;
		this._packs = dto.products;
		// The server sends milliseconds and the offer keeps whole seconds, because integer
		// division drops the remainder: 90500 ms becomes 90 s.
		this._endTime = (int)(dto.endTime / 1000L);
		this._minLevel = dto.lvl;
		this._isOneTime = dto.isOneTime;
		this._version = dto.version;
		foreach (ServerPackDto serverPackDto in this._packs)
		{
			serverPackDto.LinkSegments(segmentsDto);
		}
	}

	public int Priority
	{
		get
		{
			return this._priority;
		}
	}

	public IOfferAssets GetAssets()
	{
		return MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<ScriptableObject>("uibundle", this._assetsName, true) as IOfferAssets;
	}

	public IEnumerable<string> GetPlacements()
	{
		return this._placements;
	}

	public IEnumerable<IOfferPack> GetActivePacks()
	{
		foreach (ServerPackDto pack in this._packs)
		{
			if (pack.CheckSegments())
			{
				if (!this._isOneTime || !MonoSingleton<StorageController>.Instance.IAPHistory.IsProductPurchased(pack.GetIapProduct(), pack.OfferVersion))
				{
					yield return pack;
				}
			}
		}
		yield break;
	}

	public bool IsAvailable()
	{
		// The cheap checks come first, so the packs are only enumerated when the offer is
		// unexpired and the level is high enough; Count walks the whole enumeration.
		return !this.IsExpired() && this._minLevel <= MonoSingleton<StorageController>.Instance.Progress.Match3Level && this.GetActivePacks().Count<IOfferPack>() > 0;
	}

	public void UpdatePacks()
	{
		for (int i = 0; i < this._packs.Length; i++)
		{
			this._packs[i].OfferVersion = this._version;
			// Registers the pack as the handler of its own product.
			this._packs[i].GetIapProduct().SetHandler(this._packs[i]);
		}
	}

	public bool IsTimedOffer()
	{
		return this._endTime > 0;
	}

	public bool IsExpired()
	{
		// An end time of zero or less marks an untimed offer, which never expires.
		return this._endTime > 0 && this._endTime <= DateTimeUtils.GetCurrentTime();
	}

	public int GetSecondsLeft()
	{
		return this._endTime - DateTimeUtils.GetCurrentTime();
	}

	private int _priority;

	private string _assetsName;

	private string[] _placements;

	private ServerPackDto[] _packs;

	private int _endTime;

	private int _minLevel;

	private bool _isOneTime;

	private int _version;
}
