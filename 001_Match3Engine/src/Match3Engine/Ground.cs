/*
 * Ground over a fruit tree's root, one of the level's goals (SessionAssistant.TaskId.FRUIT_TREE):
 * lockPower is the hits it has left (a bomb's rockets seek the thickest first).
 */
namespace Match3Engine
{
    public class Ground : Chip
    {
        public int lockPower = 1;

        public override string MechSetName
        {
            get { return Constants.GROUND; }
        }
    }
}
