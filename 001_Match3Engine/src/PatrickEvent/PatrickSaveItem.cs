/*
 * Per-event saved state, registered under class id 9 for subclass serialization. The start dialog
 * sets isStarted, and icon clicks read it.
 */
using GameDevWare.Serialization;
using GameDevWare.Serialization.MessagePack;
using OdinSerializer;

namespace PatrickEvent
{
    [ClassIdentificator(9)]
    [TypeSerializer(typeof(SubClassSerializer<PatrickSaveItem>))]
    public class PatrickSaveItem : BaseUniversalSaveItem
    {
        [ExtendedDataMember(designation: "isStarted")]
        public bool isStarted;
    }
}
