/*
 * Hands out the managers of the game's parts that GameController hosts.
 */
namespace GameManager
{
	public static partial class Managers
	{
		public static ICrossCurrencyManager CurrencyGetter
		{
			get { return MonoSingleton<GameController>.Instance.CurrencyGetter; }
		}

		public static IOfferManager OfferManagerGetter
		{
			get { return MonoSingleton<GameController>.Instance.OfferManagerGetter; }
		}
	}
}
