/*
 * The kind of a match-3 level that a game event names: its match-3 type (the main levels, an
 * event's, ...).
 */
using Match3Engine;

public class Match3LevelType
{
	public Match3Type match3Type;
}
