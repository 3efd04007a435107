/*
 * One pack of a combined special offer: its rewards, percent off, its offer's version, whether it is
 * sold once, whether it is sold out, its prices' texts and its purchase.
 */
using SimpleJSON;

public abstract class SpecialOfferMiniPack
{
	public int Percent { get; private set; }

	public int OfferVersion { get; private set; }

	public bool OneTimePurchase { get; private set; }

	public RewardsList RewardsList { get; private set; }

	protected virtual void InitByJSON(JSONNode json, int offerVersion)
	{
		OfferVersion = offerVersion;
		Percent = json["percent"].AsInt;
		OneTimePurchase = json["isOneTime"].AsBool;
		RewardsList = new RewardsList(json["rewards"].AsArray ?? new JSONArray());
	}

	public string GetPercentText()
	{
		return string.Format("{0}%", Percent);
	}

	public virtual bool IsInitialized()
	{
		return true;
	}

	public virtual bool IsSoldOut()
	{
		return false;
	}

	public abstract string GetLocalizedOldPriceText();

	public abstract string GetLocalizedNewPriceText();

	public abstract void Use();
}
