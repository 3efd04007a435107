/*
 * Base for steps that point at several board items. PlayAction disables HUD buttons and colliders,
 * reads the subclass's step data, places one copy of the first additional item at each position
 * from that data, and shows the popup. Subclasses only supply GetActionData, and the click
 * condition ends the step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Match3Engine.FUE
{
    public abstract class FUEShowItemsAction : FUEAction
    {
        #region Fields

        /// <summary>
        /// This field is not serialized here, and subclass fields named data hide it. It gets its
        /// value from GetActionData in PlayAction, and the cast yields null when that data is not a
        /// FUESearchStepData.
        /// </summary>
        protected FUESearchStepData data;
        [SerializeField]
        protected FUEWaitUntilClickCondition condition;

        #endregion

        #region Methods

        public override IEnumerator PlayAction()
        {
            MonoSingleton<LevelLoadController>.Instance.HUDGetter.DisableButtons();
            SetAllColliders(false);
            // This must run before ShowAdditionalItems and ShowPopup, because both of them read
            // data.
            data = GetActionData() as FUESearchStepData;
            ShowAdditionalItems();
            ShowPopup(data.popupShownPositions[0], data.popupHidePositions, data.popupTextKey);
            yield break;
        }

        protected override void ShowAdditionalItems()
        {
            // When the list of additional items is empty, nothing is created and any earlier items
            // stay in the list.
            if (data.additionalItems.Count > 0)
            {
                var prototype = data.additionalItems[0];
                var additionalItemsPos = data.GetPositions();

                additionalItems.Clear();

                // One copy is made per position, so three positions yield three items. Each is
                // parented under the popup root and given the step's rotation and pivot.
                for (var i = 0; i < additionalItemsPos.Count; i++)
                {
                    var additionalItem = prototype.CreateItem(FUEController.fueInProgress.popup.root);
                    additionalItems.Add(additionalItem);

                    var additionalItemPos = (Vector3)additionalItemsPos[i];

                    additionalItem.transform.position = additionalItemPos;
                    additionalItem.transform.localEulerAngles = data.arrowRotation;
                    additionalItem.GetComponent<RectTransform>().pivot = data.arrowPivot;
                }
            }
        }

        public override FUECondition GetActionFinishCondition()
        {
            return condition;
        }

        #endregion
    }
}
