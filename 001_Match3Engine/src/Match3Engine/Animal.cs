/*
 * An animal on the board that walks its road (road, the AnimalRoad slots in order) towards its
 * cage, one of the level's goals (SessionAssistant.TaskId.CAGE): currentRoadPosId is the step it
 * stands on; isTarget marks one that a bomb's rocket already clears the way for.
 */
using System.Collections.Generic;

namespace Match3Engine
{
    public class Animal : Chip
    {
        public List<AnimalRoad> road = new List<AnimalRoad>();
        public int currentRoadPosId;
        public bool isTarget;

        public override string MechSetName
        {
            get { return Constants.ANIMAL; }
        }
    }
}
