/*
 * Which analytics service a sender leaves out when it sends an event: none, or DevToDev (for events
 * that DevToDev gets another way).
 */
public enum AnalyticsSenderFilter
{
	None,
	IgnoreDevToDev
}
