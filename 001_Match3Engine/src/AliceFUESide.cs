/// <summary>
/// Side options by declaration order: None 0, Right 1, Left 2.
/// </summary>
public enum AliceFUESide {
	None,
	Right,
	Left
}
