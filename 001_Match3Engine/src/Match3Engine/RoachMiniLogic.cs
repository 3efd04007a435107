/*
 * Spawn-restriction logic for Roach chips: it sets chip id 62 and takes its goal from the field
 * data's goal1.
 */
namespace Match3Engine
{
    /// <summary>
    /// Таракан
    /// </summary>
    public class RoachMiniLogic : SpawnRestrictionMiniLogic<Roach>
    {
        protected override void InitChip()
        {
            _chipId = 62; 
        }

        protected override Match3Level.Goal GetGoal(Match3Level.FieldData fd)
        {
            return fd.goal1;
        }
    }
}
