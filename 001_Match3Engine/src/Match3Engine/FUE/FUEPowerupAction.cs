/*
 * Base for steps built around a pair of board slots. It gives the midpoint between them in world
 * space and in UI space.
 */
using UnityEngine;

namespace Match3Engine.FUE
{
    public abstract class FUEPowerupAction : FUEAction
    {
        #region Fields

        protected SceneSlot centerSlot;
        protected SceneSlot nearSlot;

        #endregion

        #region Methods

        protected virtual Vector3 GetCenterOfSwap()
        {
            // Averages the two positions: slots at (0,0,0) and (2,4,0) give (1,2,0).
            return (centerSlot.SlotWorldPosition + nearSlot.SlotWorldPosition) * 0.5f;
        }

        protected virtual Vector3 GetCenterOfSwapUI()
        {
            return (centerSlot.SlotPositionUI + nearSlot.SlotPositionUI) * 0.5f;
        }

        #endregion
    }
}
