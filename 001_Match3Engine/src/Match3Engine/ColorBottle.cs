/*
 * A colour bottle on the board (SessionAssistant.TaskId.COLLECT_BOTTLE): it fills with the fruits of
 * its colour (TargetColor, a fruit's id). A bomb's rocket sent at it strikes a slot of that colour's
 * fruit instead (GetSlotForBRocket), which fills it.
 */
namespace Match3Engine
{
    public class ColorBottle : Chip, ITargetAnalyzer
    {
        public int TargetColor;

        public override string MechSetName
        {
            get { return Constants.COLOR_BOTTLE; }
        }

        /// <summary>
        /// A slot of a fruit of the bottle's colour, or null.
        /// </summary>
        public Slot GetSlotForBRocket()
        {
            return FieldAssistant.Instance.GetRandomSlot(s => s.GetChip<Berry>() != null, s => s.GetChip().id == TargetColor);
        }
    }
}
