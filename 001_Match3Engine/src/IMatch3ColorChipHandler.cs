/*
 * A listener (through EventManager) of the board's colour chips that an event put in place of
 * fruits (a reskinned berry, an event item, a digger): it hears each one crushed, to count it.
 */
using Match3Engine;

public interface IMatch3ColorChipHandler : IEventHandler
{
	void OnColorChipCollect(Chip chip);
}
