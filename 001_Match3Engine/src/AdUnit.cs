/*
 * An ad unit: the rewarded ads that one set of players is offered, one AdUnitLocation (reward, cap a
 * time window, views) for each location where the unit is enabled. LocalAdsSettings makes one from a
 * LocalAdUnit and ServerAdsSettings from the game server's JSON (the same keys: id, always, lives,
 * lostOneLive, journal). Location is every location it covers; AdsController selects the one that it
 * asks about, and the members of IAdUnit read that location's part.
 */
using System.Collections.Generic;
using Assets.Scripts.Core;
using SimpleJSON;

public class AdUnit : IAdUnit
{
	private readonly Dictionary<AdLocation, AdUnitLocation> _locations = new Dictionary<AdLocation, AdUnitLocation>();

	private AdUnitLocation _current;

	public string Id { get; private set; }

	public AdLocation Location { get; private set; }

	public static AdUnit CreateAdUnitByLocal(LocalAdUnit local)
	{
		var unit = new AdUnit { Id = local.id };
		if (local.isAlwaysEnabled) unit.Add(AdUnitLocation.CreateAdUnitByLocal(AdLocation.Default, local.always));
		if (local.isLivesEnabled) unit.Add(AdUnitLocation.CreateAdUnitByLocal(AdLocation.NoLives, local.lives));
		if (local.isLostOneLiveEnabled) unit.Add(AdUnitLocation.CreateAdUnitByLocal(AdLocation.LostOneLife, local.lostOneLive));
		if (local.isJournalEnabled) unit.Add(AdUnitLocation.CreateAdUnitByLocal(AdLocation.Journal, local.journal));
		return unit;
	}

	/// <summary>
	/// Null when the JSON enables no location.
	/// </summary>
	public static AdUnit CreateAdUnitByJSON(JSONNode json)
	{
		var unit = new AdUnit { Id = (string)json["id"] };
		unit.AddByJSON(AdLocation.Default, json["always"]);
		unit.AddByJSON(AdLocation.NoLives, json["lives"]);
		unit.AddByJSON(AdLocation.LostOneLife, json["lostOneLive"]);
		unit.AddByJSON(AdLocation.Journal, json["journal"]);
		return unit._locations.Count == 0 ? null : unit;
	}

	/// <summary>
	/// Makes the part at the location (the first that it covers) the one that the unit's members read.
	/// </summary>
	public void SelectLocation(AdLocation location)
	{
		foreach (var pair in _locations)
		{
			if ((pair.Key & location) != 0)
			{
				_current = pair.Value;
				return;
			}
		}
	}

	public int GetTimeLeft()
	{
		return _current == null ? 0 : _current.TimeLeft;
	}

	public BaseReward GetReward()
	{
		return _current == null ? null : _current.Reward;
	}

	public int GetCoinsAmount()
	{
		var reward = GetReward();
		return reward == null ? 0 : reward.GetCoinsValue();
	}

	public void ReceiveReward()
	{
		var reward = GetReward();
		if (reward != null)
		{
			reward.ReceiveReward();
		}
	}

	public bool IsAvailable()
	{
		return _current != null && _current.GetAvailabilityResult().type == AdAvailabilityType.Available;
	}

	public bool IsWaiting()
	{
		return _current != null && _current.GetAvailabilityResult().type == AdAvailabilityType.Waiting;
	}

	public IAdsBroadcaster GetBroadcaster()
	{
		return null;
	}

	public void ProcessView()
	{
		if (_current != null)
		{
			MonoSingleton<StorageController>.Instance.AdsHistory.AddView(_current.Location, _current.Interval);
		}
	}

	private void AddByJSON(AdLocation location, JSONNode json)
	{
		if (json != null && json["reward"] != null && json["reward"].Count > 0)
		{
			Add(AdUnitLocation.CreateAdUnitLocatyionByJSON(location, json));
		}
	}

	private void Add(AdUnitLocation location)
	{
		_locations[location.Location] = location;
		Location |= location.Location;
		if (_current == null)
		{
			_current = location;
		}
	}
}
