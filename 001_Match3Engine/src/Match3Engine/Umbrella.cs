/*
 * The umbrella chip: it stands, falls and is hit as a chip, and a match beside it reaches the ice
 * over it (Ice).
 */
namespace Match3Engine
{
    public class Umbrella : Chip
    {
        public override string MechSetName
        {
            get { return Constants.UMBRELLA; }
        }
    }
}
