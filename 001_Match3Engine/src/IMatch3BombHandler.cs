/*
 * A listener (through EventManager) of the board's special pieces: it hears each bomb set off (with
 * the mix of two pieces set off together, if any), all the powerups collapsed at a level's end and
 * the chips drawn into a bomb, to count them (the daily tasks' rockets and ice creams).
 */
using System.Collections.Generic;
using Match3Engine;

public interface IMatch3BombHandler : IEventHandler
{
	void OnBombCollect(Bomb bomb, BoostManager.ExplosionMixType explosionMixType = BoostManager.ExplosionMixType.None);

	void OnCollapseAllPowerups();

	void OnCollapseChipsToBomb(int radius, int x, int y, List<Chip> allChips, bool isRocket = false);
}
