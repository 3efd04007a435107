using Assets.Scripts.Quests;
using UnityEngine;

namespace Assets.Scripts.Actions 
{
    public class HideFUEAction : ScActionBase
    {
        public string stageName;
        public override void Start()
        {
            base.Start();
            HideFUE();
            Finish();
        }

        public override void ForceFinish()
        {
            base.ForceFinish();
            HideFUE();
        }

        public void HideFUE()
        {
            BaseDialog fue = ManagerLocator.Get<IDialogManager>().GetDialogByName<BaseDialog>("GameFUEDialog");

            GameFUEDialog gameFue = fue as GameFUEDialog;
            if (gameFue != null)
            {
                gameFue.UnloadFUE(stageName);
            }
            
        }

    }
}
