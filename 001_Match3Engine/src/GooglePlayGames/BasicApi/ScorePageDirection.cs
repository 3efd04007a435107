/*
 * Paging direction for scores, Forward 1 and Backward 2, with no member at zero.
 */
namespace GooglePlayGames.BasicApi
{
    public enum ScorePageDirection
    {
        Forward = 1,
        Backward = 2,
    }
}
