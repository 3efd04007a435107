/*
 * Top-level save record, handled by the extended save-item serializer, holding one Progress block.
 */
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<MainSavesData>))]
public class MainSavesData : IMainSavesData, ISavesData
{
	[ExtendedDataMember("Progress", null, DataMemberSerializationOptions.ArrayKeepEmptyItems, null)]
	public RProgressBlock Progress;

	/// <summary>
	/// Creates an empty RProgressBlock when Progress is null after loading, so readers never see
	/// null.
	/// </summary>
	public void ApplyData()
	{
		if (Progress == null)
		{
			Progress = new RProgressBlock();
		}
	}

	public void UpdateData()
	{
	}
}
