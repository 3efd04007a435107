/*
 * Score values and names shared by tournament features.
 */
namespace Tournaments
{
    public class TournamentConstants
    {
        public const string FLY_EFFECT_MATCH3_NAME = "TournamentScoresSimpleCollectEffect";

        public const int SCORES_BY_ROCKET = 20;
        public static int[] SCORES_BY_RAINBOW = new[] {25, 100};
        public static int[] SCORES_BY_BOMB = new[] {10, 20, 30, 40};
        public static int SCORES_BY_LEFT_MOVE = 10;

        /// <summary>
        /// As a .NET custom format string this pads numbers to six digits, so 42 becomes "000042".
        /// </summary>
        public const string SIX_SIGNS_FORMAT = "000000";
    }
}
