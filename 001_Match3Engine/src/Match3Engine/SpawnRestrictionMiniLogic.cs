/*
 * A mini logic for a piece T that the board brings in among the level's fruits (a fruit of the
 * piece's id, _chipId, with its chance): the level has it when its goal (GetGoal) is to collect
 * that piece, and the board then brings in no more of them than the goal asks, counting those that
 * the field placed at the start.
 */
using Match3Level;

namespace Match3Engine
{
    public abstract class SpawnRestrictionMiniLogic<T> : LevelMiniLogic where T : Chip
    {
        protected int _chipId;

        private Goal _goal;
        private int _brought;

        protected abstract void InitChip();

        protected abstract Goal GetGoal(FieldData fd);

        public override bool Init(FieldData fd)
        {
            InitChip();
            _goal = GetGoal(fd);
            _brought = FieldAssistant.Instance.GetChips<T>().Count;
            return _goal != null && _goal.id == _chipId && _goal.count > 0;
        }

        public override bool IsSpawnAllowed(int id)
        {
            return id != _chipId || _brought < _goal.count;
        }

        public override bool TrySpawn(Slot slot, int id)
        {
            if (id != _chipId)
            {
                return false;
            }
            T chip = FieldAssistant.Instance.GetNewElement<T>(typeof(T).Name, slot);
            chip.id = _chipId;
            _brought++;
            return true;
        }
    }
}
