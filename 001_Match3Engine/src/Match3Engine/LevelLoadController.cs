/*
 * The level to play: its match-3 type (the main levels, the tutorial's, an event's), its promo
 * type and its number, set before the level's scene loads, and the level's HUD. Declining an
 * event's level puts the type back to the main levels.
 */
namespace Match3Engine
{
    public class LevelLoadController : MonoSingleton<LevelLoadController>
    {
        public static Match3Type Match3Type = Match3Type.Default;
        public static string PromoType;
        public static int CurrentLevel;

        public HUDController HUDGetter
        {
            get { return HUDController.Instance; }
        }

        public static void DisableEvent()
        {
            Match3Type = Match3Type.Default;
            PromoType = null;
        }
    }
}
