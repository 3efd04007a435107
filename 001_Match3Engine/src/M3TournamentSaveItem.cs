/*
 * Save entry for match-3 tournament state: two integers, a string of previous scores and a frozen
 * flag. Each is stored under a one-letter key through the generic ExtendedSaveItemSerializer.
 */
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<M3TournamentSaveItem>))]
public class M3TournamentSaveItem
{
    /* Auto-Props */
    [ExtendedDataMember("a", DataMemberSerializationOptions.SerializeToSaveFile)]
    public int Add { get; set; }

    [ExtendedDataMember("l", DataMemberSerializationOptions.SerializeToSaveFile)]
    public int Levels { get; set; }

    [ExtendedDataMember("p", DataMemberSerializationOptions.SerializeToSaveFile)]
    public string PrevScores { get; set; }

    [ExtendedDataMember("f", DataMemberSerializationOptions.SerializeToSaveFile)]
    public bool Frozen { get; set; }
}
