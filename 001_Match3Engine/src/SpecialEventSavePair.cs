/*
 * Save entry with a key and a value, serialized as a two-element array with the key first and the
 * value second.
 */
using GameDevWare.Serialization;



[TypeSerializer(typeof(ClassToArraySerializer<SpecialEventSavePair>))]
public class SpecialEventSavePair
{
    [SerializeArrayIndex(0)]
    public int                  Key { get; set; }
    
    [SerializeArrayIndex(1)]
    public int                  Value { get; set; }

    /// <summary>
    /// Typed view of Key as a SpecialEventSaveKey.
    /// </summary>
    public SpecialEventSaveKey  KeyCode
    {
        get { return (SpecialEventSaveKey)Key; }
        set { Key = (int)value; }
    }
}
