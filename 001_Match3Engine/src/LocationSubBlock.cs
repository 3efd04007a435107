/*
 * Save block holding one building state under key "s", declared with typeof(int), and a list of
 * compact LocationSaveItem2 buildings under key "b".
 */
using GameDevWare.Serialization;
using System.Collections.Generic;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<LocationSubBlock>))]
public class LocationSubBlock
{
    /* Auto-Props */
    [ExtendedDataMember("s", typeof(int), DataMemberSerializationOptions.SerializeToSaveFile)]
    public Building.State State { get; set; }

    [ExtendedDataMember("b", DataMemberSerializationOptions.SerializeToSaveFile)]
    public List<LocationSaveItem2> Buildings { get; set; }
}
