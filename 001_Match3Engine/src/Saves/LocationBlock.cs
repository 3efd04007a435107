/*
 * The locations' buildings: one LocationSubBlock per building state, listing the buildings in it.
 */
using System.Collections.Generic;
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<LocationBlock>))]
public class LocationBlock
{
    [ExtendedDataMember("s")]
    public List<LocationSubBlock> SubBlocks { get; set; }

    public LocationBlock()
    {
        SubBlocks = new List<LocationSubBlock>();
    }
}
