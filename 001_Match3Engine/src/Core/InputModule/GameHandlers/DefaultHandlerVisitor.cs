/*
 * Handles tap-to-select and tap-a-neighbour-to-swap for slots and chips through one lazily created
 * shared instance. A clicked slot is selected only when both it and its chip are swap-unlocked.
 * Clicking an adjacent slot while a chip is selected swaps that chip toward it through OnSwap;
 * other clicks move the selection or clear it. Chip, ability and substrate clicks are passed on as
 * a click on their slot when their own OnDefaultClick returns true.
 */
using Match3Engine;
using UnityEngine;

namespace Core.InputModule.GameHandlers
{
    public class DefaultHandlerVisitor : IHandlerVisitor
    {
        private Slot _selectedSlot;
        private static DefaultHandlerVisitor _instance;
        
        private DefaultHandlerVisitor() {  }
        
        /// <summary>
        /// Created on the first call and reused after that; the constructor is private, so this is
        /// the only way to get the visitor.
        /// </summary>
        public static DefaultHandlerVisitor GetInstance()
        {
            if (_instance == null)
            {
                _instance = new DefaultHandlerVisitor();
            }

            return _instance;
        }

        public void OnActivate() { }

        /// <summary>
        /// Hides the highlight so no slot stays selected after this visitor is switched off.
        /// </summary>
        public void OnDeactivate()
        {
            DeselectSelectedSlot();
        }

        public void OnPressDown(Slot slot) {}

        public void OnPressDown(Chip chip) { }

        public void OnPressUp(Slot slot) { }

        public void OnPressUp(Chip chip) { }

        public void OnClick(Slot slot)
        {
            if (_selectedSlot != null)
            {
                // Clicking the selected slot a second time clears the selection.
                if (_selectedSlot == slot)
                    DeselectSelectedSlot();
                else if (_selectedSlot.SwapUnlocked() && _selectedSlot.GetChild<Chip>() && _selectedSlot.GetChild<Chip>().SwapUnlocked())
                {
                    // The side points from the selected chip's slot toward the clicked slot;
                    // Side.Null means the two slots are not neighbours.
                    var swipeSide = GetSwapSide(slot, _selectedSlot.GetChild<Chip>());
                    if (swipeSide != Side.Null)
                    {
                        OnSwap(_selectedSlot.GetChild<Chip>(), swipeSide);
                        DeselectSelectedSlot();
                    }
                    else
                    {
                        // When the slots are not adjacent, the selection moves to the clicked slot
                        // if that slot qualifies; otherwise it is cleared.
                        if (slot.SwapUnlocked() && slot.GetChild<Chip>() && slot.GetChild<Chip>().SwapUnlocked())
                        {
                            _selectedSlot.HideSelection();
                            _selectedSlot = slot;
                            _selectedSlot.ShowSelection();
                            AudioAssistant.Instance.Shot(slot.GetChild<Chip>().AudioFXData.ClickClipName);
                        }
                        else
                            DeselectSelectedSlot();
                    }
                }
                else if (slot.SwapUnlocked() && slot.GetChild<Chip>() && slot.GetChild<Chip>().SwapUnlocked())
                {
                    _selectedSlot.HideSelection();
                    _selectedSlot = slot;
                    _selectedSlot.ShowSelection();
                    AudioAssistant.Instance.Shot(slot.GetChild<Chip>().AudioFXData.ClickClipName);
                }
                else
                    DeselectSelectedSlot();
            }
            else
            {
                if (slot.SwapUnlocked() && slot.GetChild<Chip>() && slot.GetChild<Chip>().SwapUnlocked())
                {
                    _selectedSlot = slot;
                    _selectedSlot.ShowSelection();
                    AudioAssistant.Instance.Shot(slot.GetChild<Chip>().AudioFXData.ClickClipName);
                }
            }

            // Runs after every slot click, whichever branch was taken, and passes false to the
            // HUD's OnSettingsPressed while the booster buttons are shown.
            if (LevelLoadController.Instance.HUDGetter.IsBoosterButtonsShown)
                LevelLoadController.Instance.HUDGetter.OnSettingsPressed(false);
        }

        public void OnClick(Chip chip)
        {
            // Read before OnDefaultClick runs, so the slot clicked is the one the chip had before
            // that call.
            Slot parentSlot = chip.parentSlot;

            if (chip.OnDefaultClick(_selectedSlot))
                OnClick(parentSlot);
        }

        public void OnClick(Match3Engine.Core.Ability ability)
        {
            if (ability.OnDefaultClick(_selectedSlot))
                OnClick(ability.GetSlot());
        }

        public void OnClick(Substrate substrate)
        {
            if (substrate.OnDefaultClick(_selectedSlot))
                OnClick(substrate.slot);
        }

        public void OnSwap(Chip chip, Side swapSide)
        {
            // The chip's OnSwapBoosterSwap decides whether the swap goes ahead; when it returns
            // false, nothing else happens here.
            if (chip.OnSwapBoosterSwap(swapSide))
            {
                // The selection is cleared and the swap animation started only when the chip has a
                // parent slot.
                if (chip.parentSlot)
                {
                    DeselectSelectedSlot();
                    AnimationAssistant.Instance.SwapChipTo(chip, swapSide, null, null);
                }

                if (LevelLoadController.Instance.HUDGetter.IsBoosterButtonsShown)
                    LevelLoadController.Instance.HUDGetter.OnSettingsPressed(false);
            }
        }

        private void DeselectSelectedSlot()
        {
            if (_selectedSlot != null)
            {
                _selectedSlot.HideSelection();
                _selectedSlot = null;
            }
        }

        public Slot GetSelectedSlot()
        {
            return _selectedSlot;
        }

        /// <summary>
        /// Checks target's four neighbours and returns the direction the chip must move to reach
        /// target. For example, a chip in the slot above target gives Side.Bottom.
        /// </summary>
        Side GetSwapSide(Slot target, Chip swapedChip)
        {
            if (target[Side.Top] && target[Side.Top].GetChild<Chip>() == swapedChip)
                return Side.Bottom;
            if (target[Side.Bottom] && target[Side.Bottom].GetChild<Chip>() == swapedChip)
                return Side.Top;
            if (target[Side.Right] && target[Side.Right].GetChild<Chip>() == swapedChip)
                return Side.Left;
            if (target[Side.Left] && target[Side.Left].GetChild<Chip>() == swapedChip)
                return Side.Right;
            
            return Side.Null;
        }
    }  
}
