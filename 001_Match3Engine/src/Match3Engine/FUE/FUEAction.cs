/*
 * One step of a tutorial mechanic: it readies the board, plays (shows its hint popup, its mask and
 * additional items), is done when its finish condition is, and then puts the board back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Match3Engine.FUE
{
    /// <summary>
    /// Subclasses supply the coroutine, the step data and the finish condition; the protected
    /// helpers change the popup, the mask, extra items and slot colliders, and SetSceneDefault puts
    /// those back.
    /// </summary>
    public abstract class FUEAction : ScriptableObject
    {
        /// <summary>
        /// Filled by ShowAdditionalItems; SetSceneDefault destroys the ones still alive and empties
        /// the list.
        /// </summary>
        protected List<AdditionalItem> additionalItems = new List<AdditionalItem>();

        /// <summary>
        /// Kept by ShowPopup; SetSceneDefault moves the text panel to the first entry before hiding
        /// it, and leaves the panel in place when this is null or empty.
        /// </summary>
        private List<Vector3> _popupHidePositions;

        public abstract IEnumerator PlayAction();

        public abstract FUEBaseStepData GetActionData();

        public abstract FUECondition GetActionFinishCondition();

        public virtual void SetSceneBeforAction()
        {
        }

        /// <summary>
        /// With a delay of zero or less nothing waits, and all the restoring runs on the
        /// coroutine's first step.
        /// </summary>
        public virtual IEnumerator SetSceneDefault(float delay)
        {
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            foreach (AdditionalItem item in additionalItems)
            {
                // Unity's bool test leaves out items whose objects are already destroyed.
                if (item)
                {
                    item.DestroyItem();
                }
            }
            additionalItems.Clear();

            UIMatch3FUEWindow popup = Popup;
            // Popup is null when no tutorial is in progress; the text and mask are then skipped,
            // while colliders, hints and HUD buttons are still restored.
            if (popup)
            {
                if (_popupHidePositions != null && _popupHidePositions.Count > 0)
                {
                    popup.textPanel.position = _popupHidePositions[0];
                }
                popup.HideTextBox();
                popup.mask.gameObject.SetActive(false);
            }

            // Turns on every slot collider, also those left off by SetAllColliders(false) or
            // SetAvailColliders(false).
            SetAllColliders(true);
            AnimationAssistant.Instance.SwapChecker = null;
            SessionAssistant.Instance.showHint = true;
            LevelLoadController.Instance.HUDGetter.EnableButtons();
        }

        /// <summary>
        /// The player taps on to the next step, where the step lets that.
        /// </summary>
        public void FinishStep()
        {
            FUECondition condition = GetActionFinishCondition();
            // A step with no finish condition ignores the tap.
            if (condition != null)
            {
                condition.ForceFinish();
            }
        }

        protected static UIMatch3FUEWindow Popup
        {
            get { return FUEController.fueInProgress != null ? FUEController.fueInProgress.popup : null; }
        }

        /// <summary>
        /// Needs a tutorial in progress, since Popup is used here without a null check; the hide
        /// positions are stored for SetSceneDefault.
        /// </summary>
        protected void ShowPopup(Vector3 position, List<Vector3> hidePositions, string textKey)
        {
            _popupHidePositions = hidePositions;
            UIMatch3FUEWindow popup = Popup;
            if (popup.textElement == null)
            {
                popup.ChangeAliceSide(0);
            }
            popup.ShowTextBox(textKey);
            popup.textPanel.position = position;
        }

        protected void ShowMask(FUEMaskProperties properties, Vector3 position, float delay, float duration, float fromScale, float toScale, float opacity = 1f)
        {
            UIFUEMaskController mask = Popup.mask;
            // The mask gets a new FUEMaskProperties built from properties, and position, scale and
            // opacity are set on that one.
            FUEMaskProperties shown = new FUEMaskProperties(properties);
            shown.position = position;
            // The scale is toScale on both axes plus additionalScale: toScale 2 with (0.5, 0)
            // gives (2.5, 2); opacity multiplies, so 0.8 by 0.5 gives 0.4.
            shown.scale = new Vector2(toScale, toScale) + properties.additionalScale;
            shown.opacity = properties.opacity * opacity;
            mask.maskProperties = shown;
            // The mask shows only when isOn, and SetProperties is called only for a shown mask.
            mask.gameObject.SetActive(shown.isOn);
            if (shown.isOn)
            {
                mask.SetProperties();
            }
        }

        protected virtual void ShowAdditionalItems()
        {
            // Returns with an empty list when the step data is not FUEWithAdditionalItemsStepData;
            // otherwise each prototype makes one item under the popup's root.
            additionalItems.Clear();
            FUEWithAdditionalItemsStepData data = GetActionData() as FUEWithAdditionalItemsStepData;
            if (data == null)
            {
                return;
            }
            foreach (AdditionalItem prototype in data.additionalItems)
            {
                additionalItems.Add(prototype.CreateItem(Popup.root));
            }
        }

        /// <summary>
        /// Lets the board's slots take the pointer, or not.
        /// </summary>
        protected void SetAllColliders(bool enable)
        {
            foreach (Slot slot in FieldAssistant.Instance.allSlots)
            {
                foreach (Collider2D collider in slot.GetComponents<Collider2D>())
                {
                    collider.enabled = enable;
                }
            }
        }
    }
}
