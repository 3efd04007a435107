using System;

/// <summary>
/// Where a special offer shows; an offer may show in several places, and a place may be asked for
/// together with another (the bank's own place and the game).
/// </summary>
[Flags]
public enum SpecialOfferLocation
{
	Default = 1,
	Bank = 2,
	Game = 4,
	NoLives = 8
}
