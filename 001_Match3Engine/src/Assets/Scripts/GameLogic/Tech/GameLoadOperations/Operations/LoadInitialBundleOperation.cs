/*
 * Loads one named asset bundle during startup through the tasks listed in the initial bundle
 * settings. Do starts the task of every entry whose bundle id matches and that can run, and
 * OnAssetBundleLoad completes the operation when a task reports back. With no name, no settings or
 * no matching runnable task, it completes at once. Progress comes straight from the bundle loader
 * for that name.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.GameLogic.Tech.GameLoadOperations.Operations {
    public class LoadInitialBundleOperation : GameLoadOperation {
        private string _bundleName;
        public LoadInitialBundleOperation(string bundleName, bool doOpAsync = false) {
            _bundleName = bundleName;
            doAsync = doOpAsync;
        }

        public override void Do() {
            if(string.IsNullOrEmpty(_bundleName)) {
                CompleteOperation();
                return;
            }

            InitialBundlesTasksSettings tasksSettings = ResourceManager.GetInitialBundlesTaskSettings();
            bool taskStarted = false;
            if(tasksSettings != null) {
                foreach(BundleTaskData itemConfig in tasksSettings.tasks) {
                    if(_bundleName.Equals(itemConfig.GetBundleId()) && itemConfig.taskData.CanDoTask()) {
                        taskStarted = true;
                        itemConfig.taskData.GetTask(_bundleName).Do(OnAssetBundleLoad);
                    }
                }
            }
            // Without this, an operation that found no task would never complete and would hold up
            // the loader.
            if(!taskStarted) {
                CompleteOperation();
            }
        }
        
        private void OnAssetBundleLoad(BaseBundleAssetTask bundleTask, bool result) {
            // A failed load completes the operation too, so the start goes on without the bundle.
            CompleteOperation();
        }

        public override float GetProgress() {
            _currentProgress = MonoSingleton<AssetBundlesLoader>.Instance.GeBundleLoadingProgress(_bundleName);
            return _currentProgress;
        }
    }
}
