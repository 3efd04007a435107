/// <summary>
/// Pairs an AdAvailabilityType with an integer timeLeft, returned together as one value.
/// </summary>
public struct AdAvailabilityResult {
	public AdAvailabilityType type;
	public int timeLeft;
}
