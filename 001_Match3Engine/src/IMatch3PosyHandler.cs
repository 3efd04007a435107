/*
 * A listener (through EventManager) of the Mother's Day posies on the board: it hears each posy
 * collected.
 */
using Match3Engine;

public interface IMatch3PosyHandler : IEventHandler
{
	void OnPosyCollect(Chip chip);
}
