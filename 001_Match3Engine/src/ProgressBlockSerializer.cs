/*
 * After progress data is read, its last update time is reset to the stored save time.
 */
using GameDevWare.Serialization;

public class ProgressBlockSerializer : ExtendedSaveItemSerializer<ProgressData>
{
	public override object Deserialize(IJsonReader reader)
	{
		ProgressData progressData = base.Deserialize(reader) as ProgressData;
		if (progressData != null)
		{
			progressData.LastUpdateTime = progressData.SaveTime;
		}
		return progressData;
	}
}
