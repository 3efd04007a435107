/*
 * A listener (through EventManager) of the board's rainbows: it hears each one set off, alone or
 * mixed with another piece, to count it (the daily tasks' rainbow goal).
 */
using Match3Engine;

public interface IMatch3RainbowHandler : IEventHandler
{
	void OnRainbowCollect(Rainbow rainbow, bool isMix = false);
}
