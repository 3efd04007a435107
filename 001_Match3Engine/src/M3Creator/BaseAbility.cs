/*
 * Keeps an ability tile's power as the integer attribute at powerAttIndex. PowerUp and PowerDown
 * change it by one through OnAttributeValueChanged, so the stored value and the art are updated by
 * the same path. A null or empty attributes array, or a negative powerAttIndex, makes every method
 * do nothing, and GetCurrentPower then returns 0.
 */
using UnityEngine;
using UnityEngine.UI;

namespace M3Creator
{
    public class BaseAbility : BaseTile
    {
        public int powerAttIndex;

        public void PowerUp()
        {
            if (attributes != null && attributes.Length > 0 && powerAttIndex >= 0)
            {
                int currentPower = attributes[powerAttIndex].GetIntValue();
                currentPower++;
                OnAttributeValueChanged(powerAttIndex, currentPower.ToString());
            }
        }

        public void PowerDown()
        {
            if (attributes != null && attributes.Length > 0 && powerAttIndex >= 0)
            {
                int currentPower = attributes[powerAttIndex].GetIntValue();
                currentPower--;
                OnAttributeValueChanged(powerAttIndex, currentPower.ToString());
            }
        }

        public int GetCurrentPower()
        {
            if (attributes != null && attributes.Length > 0 && powerAttIndex >= 0)
            {
                int currentPower = attributes[powerAttIndex].GetIntValue();
                return currentPower;
            }
            return 0;
        }

        public override void OnAttributeValueChanged(int attIndex, string value)
        {
            base.OnAttributeValueChanged(attIndex, value);
            if (attributes != null && attributes.Length > 0 && powerAttIndex >= 0)
            {
                int level = attributes[powerAttIndex].GetIntValue();
                // The predicate holds for indexes below level, so with level 2 it is true for
                // images 0 and 1.
                ChangeView(artRoot.imgs, (x) => level > x);
            }
        }
    }
}
