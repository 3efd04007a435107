/// <summary>
/// Bit values for ad locations; DefaultOrNoLives is 1 + 8 = 9, combining both bits.
/// </summary>
public enum AdLocation {
	None = 0,
	Default = 1,
	NoLives = 1 << 3,
	DefaultOrNoLives = Default + NoLives,
	LostOneLife = 1 << 4,
	Journal = 1 << 5,
	PreLevel = 1 << 6
}
