/*
 * The first-time tutorial of a match-3 level. When a level starts that the tutorial settings name,
 * its mechanics not yet played through (or played always) run one after the other in the tutorial
 * window: each step readies the board, plays (its hint, its mask, the swap it shows), waits for its
 * finish condition and puts the board back. A mechanic played through is kept as done in the
 * progress and saved.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Core;
using Match3Engine.FUE;
using UnityEngine;

namespace Match3Engine
{
    public class FUEController : MonoBehaviour
    {
        public static FUEController fueInProgress;

        private static FUESettings _settings;

        public UIMatch3FUEWindow popup;
        public FUEAction action;
        public FUEItem fue;

        public static FUESettings Settings
        {
            get
            {
                if (_settings == null)
                {
                    _settings = Resources.Load<FUESettings>(GameConstants.PATH_TO_FUE_SETTINGS);
                }
                return _settings;
            }
            set { _settings = value; }
        }

        /// <summary>
        /// Starts the tutorial of the level just loaded when it has mechanics still to play; true when it started.
        /// </summary>
        public static bool TryStart(int level, Match3Type match3Type, string match3Key)
        {
            FUESettings settings = Settings;
            if (fueInProgress != null || settings == null || settings.disableFUE)
            {
                return false;
            }
            FUEItem item = settings.GetFUE(level, match3Type, match3Key);
            if (item == null)
            {
                return false;
            }
            List<string> done = StorageController.Instance.Progress.FUEMechanics;
            List<FUEMechanic> mechanics = item.mechanic.FindAll(x => x.playAlways || !done.Contains(x.key));
            if (mechanics.Count == 0)
            {
                return false;
            }

            FUEController controller = new GameObject("FUEController").AddComponent<FUEController>();
            controller.fue = item;
            fueInProgress = controller;
            controller.StartCoroutine(controller.Play(mechanics));
            return true;
        }

        private IEnumerator Play(List<FUEMechanic> mechanics)
        {
            popup = UIMainController.Instance.GetWindow<UIMatch3FUEWindow>("Match3FUE");
            popup.OpenWindow();

            foreach (FUEMechanic mechanic in mechanics)
            {
                foreach (FUEAction step in mechanic.actions)
                {
                    action = step;
                    step.SetSceneBeforAction();
                    yield return step.PlayAction();

                    FUECondition condition = step.GetActionFinishCondition();
                    if (condition != null)
                    {
                        popup.SetContinueButton(condition.tapToContinue);
                        if (condition.autoChangeStepTime > 0)
                        {
                            StartCoroutine(condition.AutoFinishRoutine());
                        }
                        yield return condition.Wait();
                    }
                    yield return step.SetSceneDefault(0);
                }

                List<string> done = StorageController.Instance.Progress.FUEMechanics;
                if (!done.Contains(mechanic.key))
                {
                    done.Add(mechanic.key);
                }
                StorageController.Instance.SaveAll(true);
            }

            action = null;
            popup.CloseWindow();
            fueInProgress = null;
            Destroy(gameObject);
        }

        private void OnDestroy()
        {
            if (fueInProgress == this)
            {
                fueInProgress = null;
            }
        }
    }
}
