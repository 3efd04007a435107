/*
 * Keeps user-entered strings in the save file as a list of id/value pairs. InputBlock looks up an
 * entry by id, then either updates that entry or appends a new one. InputSaveItem is the pair that
 * gets serialized.
 */
using GameDevWare.Serialization;
using System.Collections.Generic;
using System.Linq;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<InputBlock>))]
public class InputBlock {

    [ExtendedDataMember("l", DataMemberSerializationOptions.SerializeToSaveFile)]
    public List<InputSaveItem> list;

    public string GetUserInput(string key)
    {
        // The list must already exist; the lookup runs straight on it.
        InputSaveItem input = list.FirstOrDefault(x => key.Equals(x.id));
        // A missing entry and a stored null value both read back as an empty string.
        return input != null ? input.value ?? string.Empty : string.Empty;
    }

    public void SetUserInput(string key, string value)
    {
        // An empty key is never stored.
        if (key == string.Empty)
            return;

        InputSaveItem input = list.FirstOrDefault(x => key.Equals(x.id));

        if (input == null)
        {
            list.Add(new InputSaveItem() { id = key, value = value });
        }
        else
        {
            // An existing id is overwritten in place, so each id appears at most once when only
            // this method adds entries.
            input.value = value; 
        }
    }
}

[TypeSerializer(typeof(ExtendedSaveItemSerializer<InputSaveItem>))]
public class InputSaveItem {

    [ExtendedDataMember("i", DataMemberSerializationOptions.SerializeToSaveFile)]
    public string id;

    [ExtendedDataMember("v", DataMemberSerializationOptions.SerializeToSaveFile)]
    public string value;
}
