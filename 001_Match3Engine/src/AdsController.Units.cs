/*
 * AdsController's part for the units that the ads settings make (AdUnit, one part a location):
 * the unit found for a location reads that location's part, and the callers that hold an AdUnit
 * ask for one. It waits with AdUnit on AdUnitLocation's rewards.
 */
public partial class AdsController
{
	public bool IsAdAvailable(AdLocation location, out AdUnit unit)
	{
		IAdUnit found;
		bool available = IsAdAvailable(location, out found);
		unit = found as AdUnit;
		return available && unit != null;
	}

	partial void OnUnitFound(IAdUnit unit, AdLocation location)
	{
		var adUnit = unit as AdUnit;
		if (adUnit != null)
		{
			adUnit.SelectLocation(location);
		}
	}
}
