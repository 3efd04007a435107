/*
 * The player's measured skill for the levels' difficulty tuning, and the number of levels started
 * since it was last measured.
 */
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<SkillBlock>))]
public class SkillBlock
{
    [ExtendedDataMember("s", DataMemberSerializationOptions.Compact)]
    public int Skill { get; set; }

    [ExtendedDataMember("c", DataMemberSerializationOptions.Compact)]
    public int LevelStartCounter { get; set; }
}
