/*
 * A box of fruit on the board, one of the level's goals (SessionAssistant.TaskId.FRUIT_BOX, its id);
 * its collectId names the fruit that it holds.
 */
namespace Match3Engine
{
    public class Fruitbox : Chip
    {
        public override string MechSetName
        {
            get { return Constants.FRUITBOX; }
        }
    }
}
