/*
 * Save entry holding one skin name, written by LocationSkinSaveItemSerializer.
 */
using GameDevWare.Serialization;

[TypeSerializer(typeof(LocationSkinSaveItemSerializer))]
public class LocationSkinSaveItem {

    [ExtendedDataMember("skin", DataMemberSerializationOptions.SerializeToSaveFile)]
    public string skin;
}
