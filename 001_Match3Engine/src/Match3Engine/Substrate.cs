/*
 * What lies under a slot's chip (a wall, a collector, a lizard hole): it stands in the slot and
 * takes part in no swap.
 */
using Core.InputModule.GameHandlers;
using Match3Engine.Core;

namespace Match3Engine
{
    public class Substrate : ElementNode
    {
        public Slot slot
        {
            get { return Parent as Slot; }
        }

        public override string MechSetName
        {
            get { return "Substrate"; }
        }

        /// <summary>
        /// A tap on the substrate: true hands it on to its slot's selection.
        /// </summary>
        public virtual bool OnDefaultClick(Slot selected)
        {
            return true;
        }

        public override void OnClick(IHandlerVisitor visitor)
        {
            visitor.OnClick(this);
        }
    }
}
