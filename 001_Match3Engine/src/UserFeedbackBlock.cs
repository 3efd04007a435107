/*
 * Saved state for level feedback, holding the current seed and the last display time, serialized
 * compactly under the short keys "s" and "t".
 */
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<UserFeedbackBlock>))]
public class UserFeedbackBlock
{
	[ExtendedDataMember("s", null, DataMemberSerializationOptions.Compact, null)] public int levelSeed { get; set; }
	[ExtendedDataMember("t", null, DataMemberSerializationOptions.Compact, null)] public int lastLevelFeedbackTime { get; set; }
}
