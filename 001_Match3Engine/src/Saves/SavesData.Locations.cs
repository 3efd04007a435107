/*
 * SavesData's location block (LB): the buildings' states of each location.
 */
using GameDevWare.Serialization;

public partial class SavesData
{
    [ExtendedDataMember("lb")]
    public LocationBlock LB { get; set; } = new LocationBlock();
}
