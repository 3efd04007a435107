/// <summary>
/// A special offer as its popups show it: its id, places, priority, rewards and percent off, whether
/// it is sold once, its time left, its prices' texts, and its purchase.
/// </summary>
public interface ISpecialOffer
{
	string Id { get; }

	SpecialOfferLocation LocationFlags { get; }

	int Priority { get; }

	int Percent { get; }

	bool OneTimePurchase { get; }

	RewardsList RewardsList { get; }

	bool Expired { get; }

	bool IsTimedOffer();

	int GetSecondsLeft();

	bool IsAvailableOnLocation(SpecialOfferLocation location);

	string GetLocalizedOldPriceText();

	string GetLocalizedNewPriceText();

	void Use();
}
