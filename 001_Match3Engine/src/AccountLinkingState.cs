/// <summary>
/// Account linking progress: not linked, linking in progress, or linked.
/// </summary>
public enum AccountLinkingState {
	NotLinked,
	Linking,
	Linked
}
