/*
 * The kinds of match-3 game the board can run: the ordinary levels, the first-time tutorial, a special
 * event's levels, player-versus-player, and the basic and additional boards of other modes.
 */
namespace Match3Engine
{
    public enum Match3Type
    {
        Default,
        FUE,
        Event,
        PVP,
        Basic,
        Additional
    }
}
