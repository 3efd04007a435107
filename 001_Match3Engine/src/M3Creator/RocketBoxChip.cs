/*
 * Editor chip whose first attribute is a power; each attribute change shows the image at index
 * power - 1, so power 1 selects imgs[0].
 */
using M3Creator;
using UnityEngine;

namespace M3Creator
{
    public class RocketBoxChip : BaseChip
    {
        #region Overrides of BaseChip

        public override void OnAttributeValueChanged(int attIndex, string value)
        {
            base.OnAttributeValueChanged(attIndex, value);
            int power = attributes[0].GetIntValue();
            ChangeView(artRoot.imgs, x => x == power - 1);
        }
        
        #endregion
    }
}
