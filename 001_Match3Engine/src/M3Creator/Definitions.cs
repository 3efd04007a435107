/*
 * Enums that map level kinds to a file prefix and a resource folder by their Description
 * attributes.
 */
namespace M3Creator
{
    /// <summary>
    /// Default, Infinity and FUE share the same prefix, so the prefix alone can't tell them apart.
    /// </summary>
    public enum LevelPrefixes
    {
        [System.ComponentModel.Description("st")]
        Default,
        [System.ComponentModel.Description("st")]
        Infinity,
        [System.ComponentModel.Description("st")]
        FUE,
        [System.ComponentModel.Description("tgd")]
        Event,
        [System.ComponentModel.Description("dig")]
        MultiLevels,
    }

    /// <summary>
    /// Has no Event member, so only four level kinds map to a folder here.
    /// </summary>
    public enum LevelPathes
    {
        [System.ComponentModel.Description("Match3Module/Levels/Default")]
        Default,
        [System.ComponentModel.Description("Match3Module/Levels/Infinity")]
        Infinity,
        [System.ComponentModel.Description("Match3Module/Levels/FUE")]
        FUE,
        [System.ComponentModel.Description("Match3Module/Levels/MultiLevels/Graph")]
        MultiLevels,
    }
}
