/*
 * The plain fruit of the board: a chip of one of the level's colours (its id). When it is matched
 * or blown up it is crushed (OnCrush, where a variant reports itself); a match counts it towards the
 * goals only when its item is collected (TryCollectItem: a goal of the level still wants its colour).
 */
namespace Match3Engine
{
    public class Berry : Chip
    {
        public override string MechSetName
        {
            get { return Constants.BERRY; }
        }

        public override bool OnMatch()
        {
            if (destroing)
            {
                return false;
            }
            OnCrush();
            bool collected = TryCollectItem();
            base.OnMatch();
            return collected;
        }

        /// <summary>
        /// Blown up (a bomb, the hammer): crushed as by a match; true when it took the hit.
        /// </summary>
        public override bool OnExplode()
        {
            if (destroing)
            {
                return false;
            }
            OnMatch();
            return true;
        }

        /// <summary>
        /// The berry is crushed, just before it leaves the board.
        /// </summary>
        protected virtual void OnCrush()
        {
        }

        /// <summary>
        /// Whether the berry counts towards the level's goals.
        /// </summary>
        protected virtual bool TryCollectItem()
        {
            return SessionAssistant.logic != null && SessionAssistant.logic.IsTileNeedForCompleteTarget(id);
        }
    }
}
