/*
 * One step of an animal's road, under a slot: roadId is its place along the road.
 */
namespace Match3Engine
{
    public class AnimalRoad : Substrate
    {
        public int roadId;

        public override string MechSetName
        {
            get { return Constants.ANIMAL_ROAD; }
        }
    }
}
