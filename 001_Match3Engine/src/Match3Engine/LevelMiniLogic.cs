/*
 * A rule of the level in play beside its goals (a mini logic): MiniLogicAssistant makes each kind
 * at the level's start and keeps those that the level's field needs. The board's fill asks them
 * whether a piece of an id may come in, and lets the one that owns the id bring it in.
 */
using Match3Level;

namespace Match3Engine
{
    public abstract class LevelMiniLogic
    {
        /// <summary>
        /// Readies the rule for the level's field; false when the level has no need of it.
        /// </summary>
        public abstract bool Init(FieldData fd);

        /// <summary>
        /// Whether a piece of that id may come onto the board now.
        /// </summary>
        public virtual bool IsSpawnAllowed(int id)
        {
            return true;
        }

        /// <summary>
        /// Brings the rule's own piece of that id into the slot; false when the id is not its own.
        /// </summary>
        public virtual bool TrySpawn(Slot slot, int id)
        {
            return false;
        }
    }
}
