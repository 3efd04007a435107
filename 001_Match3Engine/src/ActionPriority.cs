/// <summary>
/// Priorities mapped onto ActionPriorityWeight values, so Normal is 0 and High is 1.
/// </summary>
public enum ActionPriority {
	Normal = (int) ActionPriorityWeight.Default,
	High = (int) ActionPriorityWeight.SpecialIdle
}
