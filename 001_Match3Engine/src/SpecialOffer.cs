/*
 * A special offer that the game server sends (in its list of special offers): its id, the asset that
 * shows it, the places it shows in, its priority, percent off, rewards, version, whether it is sold
 * once, and its end time (none: it lasts). CreateSpecialOfferByJSON makes the offer of the JSON's
 * type; a type that the game does not know gives none.
 */
using System;
using SimpleJSON;
using UnityEngine;
using WSocket;

public abstract class SpecialOffer : ISpecialOffer
{
	public string Id { get; private set; }

	public string AssetName { get; private set; }

	public SpecialOfferLocation LocationFlags { get; private set; }

	public int Priority { get; private set; }

	public int Percent { get; private set; }

	public int OfferVersion { get; private set; }

	public bool OneTimePurchase { get; private set; }

	public RewardsList RewardsList { get; private set; }

	public bool Expired { get; private set; }

	private int _endTime;

	public static SpecialOffer CreateSpecialOfferByJSON(JSONNode json)
	{
		SpecialOffer offer;
		switch ((string)json["type"])
		{
			case "store":
				offer = new StoreSpecialOffer();
				break;
			default:
				Debug.LogWarningFormat("Special offer {0} of an unknown type {1}", (string)json["id"], (string)json["type"]);
				return null;
		}
		offer.InitByJSON(json);
		return offer;
	}

	protected virtual void InitByJSON(JSONNode json)
	{
		Id = json["id"];
		AssetName = json["assetsName"];
		Priority = json["priority"].AsInt;
		Percent = json["percent"].AsInt;
		OfferVersion = json["version"].AsInt;
		OneTimePurchase = json["isOneTime"].AsBool;
		_endTime = json["endTime"].AsInt;
		RewardsList = new RewardsList(json["rewards"].AsArray ?? new JSONArray());
		JSONArray locations = json["locations"].AsArray ?? new JSONArray();
		for (int i = 0; i < locations.Count; i++)
		{
			LocationFlags |= (SpecialOfferLocation)Enum.Parse(typeof(SpecialOfferLocation), locations[i], true);
		}
	}

	public string GetPercentText()
	{
		return string.Format("{0}%", Percent);
	}

	public bool IsTimedOffer()
	{
		return _endTime > 0;
	}

	public int GetSecondsLeft()
	{
		return IsTimedOffer() ? Math.Max(0, _endTime - DateTimeUtils.GetCurrentTime()) : 0;
	}

	/// <summary>
	/// True only at the check when the offer's time runs out; it stays expired after.
	/// </summary>
	public bool CheckExpiredNow()
	{
		if (Expired || !IsTimedOffer() || GetSecondsLeft() > 0)
		{
			return false;
		}
		Expired = true;
		return true;
	}

	public virtual bool IsAvailableOnLocation(SpecialOfferLocation location)
	{
		return (LocationFlags & location) != 0 && !Expired && !(IsTimedOffer() && GetSecondsLeft() <= 0);
	}

	public virtual string GetAnalyticsId()
	{
		return Id;
	}

	public abstract string GetLocalizedOldPriceText();

	public abstract string GetLocalizedNewPriceText();

	public abstract void Use();
}
