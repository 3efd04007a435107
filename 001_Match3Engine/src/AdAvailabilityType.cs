/// <summary>
/// Ad states by declaration order: NotAvailable 0, Available 1, Waiting 2.
/// </summary>
public enum AdAvailabilityType {
	NotAvailable,
	Available,
	Waiting
}
