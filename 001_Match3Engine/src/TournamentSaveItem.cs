/*
 * Groups one TournamentSaveItem and one M3TournamentSaveItem for saving under the short keys "t"
 * and "m". Each type uses ExtendedSaveItemSerializer. TournamentSaveItem keeps a tournament id and
 * two ints.
 */
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<TournamentBlock>))]
public class TournamentBlock
{
    /// <summary>
    /// An auto-property with no initializer, so it stays null until it is assigned.
    /// </summary>
    [ExtendedDataMember("t", DataMemberSerializationOptions.EncodeDefaultValue)]
    public TournamentSaveItem Tournament { get; set; }
    
    [ExtendedDataMember("m", DataMemberSerializationOptions.EncodeDefaultValue)]
    public M3TournamentSaveItem M3Tournament { get; set; }
}

[TypeSerializer(typeof(ExtendedSaveItemSerializer<TournamentSaveItem>))]
public class TournamentSaveItem
{
	[ExtendedDataMember("i", DataMemberSerializationOptions.EncodeDefaultValue)]
	public string Id { get; set; }

	[ExtendedDataMember("p", DataMemberSerializationOptions.EncodeDefaultValue)]
	public int PrevScore { get; set; }
	
	[ExtendedDataMember("a", DataMemberSerializationOptions.EncodeDefaultValue)]
	public int Add { get; set; }
}
