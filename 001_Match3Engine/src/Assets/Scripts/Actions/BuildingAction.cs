/*
 * Building action that moves a building to ProgressSkin and then waits as long as the longest
 * matching transition animation before finishing. Start and ForceFinish both call StepProgress,
 * which applies the skin and recomputes _duration. Update adds frame time into _time and calls
 * Finish once _time exceeds _duration.
 */
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class BuildingAction : ScBuildingBase
    {
        public string ProgressSkin;

        private float _time;

        public override void Start()
        {
            base.Start();

            StepProgress();
            _time = 0;
        }

        public override void Update()
        {
            base.Update();

            if (_time > _duration)
            {
                Finish();
            }
            else
            {
                _time += Time.deltaTime;
            }
        }

        public override void ForceFinish()
        {
            base.ForceFinish();

            StepProgress();
        }

        private void StepProgress()
        {
            GameController.Instance.Locations.ProgressBuilding(BuildingName, ProgressSkin);
            CalculateDuration();
        }

        /// <summary>
        /// Takes the largest Duration among child BuildingTransitionAnimation components whose
        /// targetSkinName equals ProgressSkin, e.g. matches of 0.5 and 1.2 give 1.2. With no
        /// matches _duration stays 0, so Update finishes once _time has grown past zero.
        /// </summary>
        protected override void CalculateDuration()
        {
            _duration = 0;
            var animations = Building.Object.GetComponentsInChildren<BuildingTransitionAnimation>();

            if (animations == null || animations.Length == 0)
            {
                return;
            }

            var listForGetDuration = animations.Where(x =>
            {
                if (x.targetSkinName.Equals(ProgressSkin))
                {
                    return true;
                }
                return false;
            });

            if (listForGetDuration == null || listForGetDuration.Count() == 0)
            {

                return;
            }

            _duration = listForGetDuration.Max(x => x.Duration);
        }
    }
}
