/*
 * Base for steps that highlight a HUD element. After the base creates the extra items, each one
 * moves to the step data's position plus its own offset.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Engine.FUE
{
    public abstract class FUEShowUIAction : FUEAction
    {
        #region Methods

        protected override void ShowAdditionalItems()
        {
            base.ShowAdditionalItems();

            for (var i = 0; i < additionalItems.Count; i++)
            {
                var item = additionalItems[i];
                // The cast runs on every pass and yields null when the data is not a
                // FUESearchItemStepData. Indexes past the offset list get zero, so with three
                // items and two offsets the third sits exactly on the position.
                var fue = GetActionData() as FUESearchItemStepData;
                var offset = Vector2.zero;
                if (i < fue.additionalItemsOffset.Count)
                {
                    offset = fue.additionalItemsOffset[i];
                }

                var pos = fue.GetPosition() + offset;
                item.transform.position = pos;
            }
        }

        #endregion
    }
}
