/*
 * An ability laid over a chip or on a slot (ice, a lock, a block): it takes the hits that would
 * reach what lies under it. OnInteract takes one hit; DestroyAbility takes it off the board.
 */
using Core.InputModule.GameHandlers;
using UnityEngine;

namespace Match3Engine.Core
{
    public abstract class Ability : ElementNode
    {
        [SerializeField] protected ArtRootVerticalGroup artRoot;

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
        /// One hit; false when it took none. An ability without hits of its own (the butterfly)
        /// goes at the first.
        /// </summary>
        public virtual bool OnInteract()
        {
            DestroyAbility();
            return true;
        }

        /// <summary>
        /// Plays the clip, first stopping the one playing when stopPlaying.
        /// </summary>
        public void PlayAnimation(string animName, bool queued, bool stopPlaying)
        {
            if (stopPlaying && _animation != null && _animation.isPlaying)
            {
                _animation.Stop();
            }
            PlayAnimation(animName, queued);
        }

        /// <summary>
        /// A hammer's tap: one hit.
        /// </summary>
        public virtual void OnHammerClick(HammerHandlerVisitor visitor)
        {
            visitor.ApplyHammer(this, OnInteract);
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
