/*
 * Supplies a FUESearchByChipStepData as this step's data. FUEShowItemsAction reads the positions,
 * popup text, rotation and pivot from it.
 */
using Assets.Scripts.Cutscene;
using UnityEngine;

namespace Match3Engine.FUE
{
    [NodeGroup("Action")]
    public class FUEShowItemsChipsAction : FUEShowItemsAction
    {
        #region Fields

        /// <summary>
        /// Hides the base data field, and the base copies this value in through GetActionData.
        /// </summary>
        [SerializeField]
        protected FUESearchByChipStepData data;

        #endregion

        #region Methods

        public override FUEBaseStepData GetActionData()
        {
            return data;
        }

        #endregion
    }
}
