/*
 * Cutscene action that unlocks the plantation named by plantationId both when it runs normally and
 * when it is force-finished, so skipping the action still unlocks it.
 */
using UnityEngine;
using Assets.Scripts.Cutscene;

namespace Assets.Scripts.Actions
{
    public class UnlockPlantationAction : ScActionBase
    {
        public string plantationId;

        public override void Start()
        {
            base.Start();

            UnlockPlantation();

            Finish();
        }

        public override void ForceFinish()
        {
            base.ForceFinish();
            UnlockPlantation();
        }

        void UnlockPlantation()
        {
            PlantElement plantElement = MonoSingleton<GameController>.Instance.MagicBox.GetPlantElementByName(plantationId);
            Plantation plantation = MonoSingleton<GameController>.Instance.Plantation.GetPlantationById(plantationId);


            // plantationId serves as both the plant element name and the plantation id; if either
            // lookup fails, nothing is unlocked or refreshed.
            if (plantElement == null || plantation == null)
                return;
            
            MonoSingleton<GameController>.Instance.Plantation.UnlockPlantation(plantElement);
            MonoSingleton<GameController>.Instance.Plantation.RefreshPlantation(plantation);
        }
    }
}
