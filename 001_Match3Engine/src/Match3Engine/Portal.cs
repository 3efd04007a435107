/*
 * A portal under a slot: a chip that falls into it comes out of the portal it is connected to
 * (Connected), so the slot below a portal is that portal's slot.
 */
namespace Match3Engine
{
    public class Portal : Substrate
    {
        public Portal Connected;

        public override string MechSetName
        {
            get { return Constants.PORTAL; }
        }
    }
}
