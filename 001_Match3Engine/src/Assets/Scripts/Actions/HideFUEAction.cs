/*
 * Quest action that unloads the named stage from the GameFUE window, if that window exists, and
 * finishes at once. ForceFinish repeats the unload, so a skipped quest also clears it.
 */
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
            UIGameFUEWindow gameFue = UIMainController.Instance.HasWindow("GameFUE") ? UIMainController.Instance.GetWindow<UIGameFUEWindow>("GameFUE") : null;
            if (gameFue != null)
            {
                gameFue.UnloadFUE(stageName);
            }
            
        }

    }
}
