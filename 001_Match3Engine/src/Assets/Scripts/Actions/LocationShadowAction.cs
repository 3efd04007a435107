/*
 * Quest action that asks the location system to change a named location's shadow, passing the side
 * flag, and then finishes at once. An empty name does nothing. ForceFinish applies the same
 * change.
 */
using UnityEngine;

namespace Assets.Scripts.Actions 
{
    public class LocationShadowAction : ScActionBase 
    {
        public string locationName;
        public bool side;

        public override void Start()
        {
            base.Start();

            ChangeLocationShadow();
            Finish();
        }

        public override void ForceFinish()
        {
            base.ForceFinish();
            ChangeLocationShadow();
        }

        private void ChangeLocationShadow()
        {
            if (!string.IsNullOrEmpty(locationName))
            {
                GameController.Instance.Locations.ChangeLocationShadow(locationName, side);
            }
        }
	}
}
