/*
 * Save entry for a location, keyed by name. It holds the current skin name, a building state and a
 * list of skin entries, and is written by the dedicated LocationSaveItemSerializer.
 */
using GameDevWare.Serialization;
using System.Collections.Generic;

[TypeSerializer(typeof(LocationSaveItemSerializer))]
public class LocationSaveItem {

    [ExtendedDataMember("name", DataMemberSerializationOptions.SerializeToSaveFile)]
    public string Name { get; set; }

    [ExtendedDataMember("currentskin", DataMemberSerializationOptions.SerializeToSaveFile)]
    public string CurrentSkin { get; set; }

    [IntExtDataMember("state")]
    public Building.State State { get; set; }

    [ExtendedDataMember("Skins", DataMemberSerializationOptions.SerializeToSaveFile)]
    public List<LocationSkinSaveItem> Skins { get; set; }
}
