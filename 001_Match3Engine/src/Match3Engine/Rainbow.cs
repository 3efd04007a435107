/*
 * The rainbow piece (Constants.RAINBOW) that the level's energy makes; a piece that refuses to be
 * swapped with it looks for it in the selected slot. Nothing in the build makes one yet (the energy
 * bar's and the rewards' callers stay out), so only its kind is written.
 */
namespace Match3Engine
{
    public class Rainbow : Chip
    {
        public override string MechSetName
        {
            get { return Constants.RAINBOW; }
        }
    }
}
