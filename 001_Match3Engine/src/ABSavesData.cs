/*
 * Saved A/B test state: group name, level and variant, written under the short keys "id", "l" and
 * "v" by a custom serializer.
 */
using Assets.Scripts.Core;
using GameDevWare.Serialization;

[TypeSerializer(typeof(ABSavesDataSerializer))]
public class ABSavesData
{
	[ExtendedDataMember("id")]
	public string GroupName { get; set; }
	[ExtendedDataMember("l")]
	public int Level { get; set; }
	[ExtendedDataMember("v")]
	public int Variant { get; set; }

	/// <summary>
	/// Moving to a group resets level and variant to 0.
	/// </summary>
	public void SetNewGroup(string groupName)
	{
		GroupName = groupName;
		Level = 0;
		Variant = 0;
	}
}

public class ABSavesDataSerializer : ExtendedSaveItemSerializer<ABSavesData>
{
}
