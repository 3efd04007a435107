/*
 * How levels follow one another: one level at a time, or a sequence played in a row (the endless
 * special levels, a daily challenge's levels, the tutorial's).
 */
namespace Match3Engine
{
    public enum LevelSequenceMod
    {
        None,
        InfinityMode,
        DailyChallangeMode,
        FUEMode
    }
}
