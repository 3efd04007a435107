/*
 * Compact location entry whose three values (save id, current skin, bought skins) are placed by
 * SerializeArrayIndex positions 0 to 2.
 */
using GameDevWare.Serialization;

[TypeSerializer(typeof(ClassToArraySerializer<LocationSaveItem2>))]
public class LocationSaveItem2
{
    /* Auto-Props */
    [SerializeArrayIndex(0)]
    public int SaveId { get; set; }

    [SerializeArrayIndex(1)]
    public int CurrentSkin { get; set; }

    [SerializeArrayIndex(2)]
    public int BoughtSkins { get; set; }
}
