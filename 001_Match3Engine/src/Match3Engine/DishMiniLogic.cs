/*
 * Spawn-restriction logic for Dish chips: it sets chip id 61 and takes its goal from the field
 * data's goal1.
 */
namespace Match3Engine
{
    /// <summary>
    /// Блюца
    /// </summary>
    public class DishMiniLogic : SpawnRestrictionMiniLogic<Dish>
    {
        protected override void InitChip()
        {
            _chipId = 61; 
        }

        protected override Match3Level.Goal GetGoal(Match3Level.FieldData fd)
        {
            return fd.goal1;
        }
    }
}
