/// <summary>
/// Weights by declaration order: Default 0, SpecialIdle 1, Quest 2.
/// </summary>
public enum ActionPriorityWeight {
	Default,
	SpecialIdle,
	Quest
}
