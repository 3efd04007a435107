/*
 * The rainbow piece (Constants.RAINBOW) that the level's energy makes; a piece that refuses to be
 * swapped with it looks for it in the selected slot. Only the ice-box reward (Match3IceboxReward, which
 * nothing gives) makes one (the energy bar's caller stays out), so only its kind is written.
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
