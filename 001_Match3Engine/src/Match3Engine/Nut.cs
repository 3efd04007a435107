/*
 * The nut chip (a level's NutsSettings give how many to bring down): it stands, falls and is
 * hit as a chip, and a match beside it reaches the ice over it (Ice).
 */
namespace Match3Engine
{
    public class Nut : Chip
    {
        public override string MechSetName
        {
            get { return Constants.NUT; }
        }
    }
}
