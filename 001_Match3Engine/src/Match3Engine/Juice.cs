/*
 * Jam on the board (Constants.JAM): a chip that spreads where it is (a dish holds it); a bomb's
 * rockets pass over it when they seek a slot to clear.
 */
namespace Match3Engine
{
    public class Juice : Chip
    {
        public override string MechSetName
        {
            get { return Constants.JAM; }
        }
    }
}
