/*
 * The manager of the special events' match-3 levels (type Event): the level to play next is the
 * event's own, the one after the levels won of the event of that promo type (its LevelEventPart's
 * progress); the rest as the main levels' manager.
 */
using System.Linq;
using Match3Engine;

public class EventMatch3Manager : DefaultMatch3Manager
{
	public override AdditionalMatch3Data GetMatch3Data(Match3Type type, string promoType)
	{
		LevelEventPart levels = MonoSingleton<GameController>.Instance.SpecialEvents.GetParts<LevelEventPart>().First(x => x.match3Data.promoType == promoType);
		return new AdditionalMatch3Data { type = type, promoType = promoType, level = levels.Progress + 1 };
	}
}
