/*
 * The input while the hammer booster is in use: a tap hits the topmost element of the tapped slot
 * (the ability over a chip, the chip, or an ability on the slot itself), each in its own way. When
 * the hit lands, the hammer is spent, the board resolves and the input goes back to the default
 * visitor. Swaps do nothing.
 */
using System;
using Match3Engine;
using Match3Engine.Core;

namespace Core.InputModule.GameHandlers
{
    public class HammerHandlerVisitor : IHandlerVisitor
    {
        private static HammerHandlerVisitor _instance;

        private HammerHandlerVisitor() { }

        public static HammerHandlerVisitor GetInstance()
        {
            if (_instance == null)
            {
                _instance = new HammerHandlerVisitor();
            }
            return _instance;
        }

        public void OnActivate() { }

        public void OnDeactivate() { }

        public void OnPressDown(Slot slot) { }

        public void OnPressDown(Chip chip) { }

        public void OnPressUp(Slot slot) { }

        public void OnPressUp(Chip chip) { }

        public void OnClick(Slot slot)
        {
            Chip chip = slot.GetChip();
            Ability over = chip != null ? chip.GetFirstAbility() : slot.GetFirstSlotAbility(true);
            if (over != null)
            {
                over.OnHammerClick(this);
            }
            else if (chip != null)
            {
                chip.OnHammerClick(this);
            }
        }

        public void OnClick(Chip chip)
        {
            chip.OnHammerClick(this);
        }

        public void OnClick(Ability ability)
        {
            ability.OnHammerClick(this);
        }

        public void OnClick(Substrate substrate)
        {
            if (substrate.slot != null)
            {
                OnClick(substrate.slot);
            }
        }

        public void OnSwap(Chip chip, Side swapSide) { }

        /// <summary>
        /// Hits the element; a hit that lands spends the hammer.
        /// </summary>
        public void ApplyHammer(Element element, Func<bool> hit)
        {
            if (element == null || !SessionAssistant.Instance.CanIWait() || !hit())
            {
                return;
            }
            GameController.Instance.UseBooster(BoosterType.Hammer);
            GameController.Instance.DeselectBooster(BoosterType.Hammer);
            SessionAssistant.Instance.Resolve();
            ControlAssistant.Instance.SetVisitor(DefaultHandlerVisitor.GetInstance());
        }
    }
}
