/*
 * A board piece that refuses every match and explosion.
 */
namespace Match3Engine 
{
    public class Empty : Chip
    {
        public override bool OnExplode() { return false; }
        public override bool OnMatch() { return false; }
        public override string MechSetName { get { return "Empty"; } }
    }
}
