/*
 * An ability laid over a chip or on a slot (ice, a lock, a block): it takes the hits that would
 * reach what lies under it. OnInteract takes one hit; DestroyAbility takes it off the board.
 */
using Core.InputModule.GameHandlers;

namespace Match3Engine.Core
{
    public abstract class Ability : ElementNode
    {
        /// <summary>
        /// The slot the ability stands in, directly or over its chip.
        /// </summary>
        public Slot GetSlot()
        {
            Element parent = Parent;
            while (parent != null && !(parent is Slot))
            {
                parent = parent.Parent;
            }
            return parent as Slot;
        }

        /// <summary>
        /// A tap on the ability: true hands it on to its slot's selection.
        /// </summary>
        public virtual bool OnDefaultClick(Slot selected)
        {
            return true;
        }

        /// <summary>
        /// One hit; false when it took none.
        /// </summary>
        public virtual bool OnInteract()
        {
            return false;
        }

        public virtual void DestroyAbility()
        {
            ParentRemove();
            Destroy(gameObject);
        }

        public override void OnClick(IHandlerVisitor visitor)
        {
            visitor.OnClick(this);
        }
    }
}
