/*
 * Loads the scene saved as LastScene as the game's first scene, replacing all loaded scenes.
 * "Island" comes from an asset bundle unless bundles are disabled, and if that bundle fails to
 * load, "GardenScene" is loaded instead. Any other name is loaded directly. Completion is
 * signalled from Unity's completed event for the scene load, and GetProgress reports that load's
 * progress while it runs.
 */
using System;
using Assets.Scripts.Core;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.GameLogic.Tech.GameLoadOperations.Operations {
    public class InitialLoadSceneOperation : GameLoadOperation {
        private AsyncOperation _currentOperation;
        private bool _loadSceneFromBundle;

        public InitialLoadSceneOperation(bool doOpAsync = false) {
            doAsync = doOpAsync;
        }

        public override void Do() {
            string lastSceneName = MonoSingleton<StorageController>.Instance.SavesData.LastScene;
            if(!MonoSingleton<AssetBundlesLoader>.Instance.IsBundlesDisabled() && lastSceneName.Equals("Island")) {
                LoadSceneFromBundle(lastSceneName, "island_scene");
            } else {
                LoadScene(lastSceneName);
            }
        }

        private void LoadSceneFromBundle(string sceneName, string sceneBundleName) {
            _loadSceneFromBundle = true;
            MonoSingleton<AssetBundlesLoader>.Instance.LoadAssetBundle(sceneBundleName, true, (bName, result) => {
                // On success the name is replaced by what GetSceneBundlePath returns for this
                // bundle and scene.
                sceneName = !result ? "GardenScene" : MonoSingleton<AssetBundlesLoader>.Instance.GetSceneBundlePath(sceneBundleName, sceneName);
                LoadScene(sceneName);
            }, BundleLoadType.Resources);
        }

        private void LoadScene(string sceneName) {
            _currentOperation = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Single);
            _currentOperation.completed += OnSceneLoaded;
        }

        private void OnSceneLoaded(AsyncOperation asyncOperation) {
            asyncOperation.completed -= OnSceneLoaded;
            _currentOperation = null;
            CompleteOperation();
        }

        public override float GetProgress() {
            if(_currentOperation != null) {
                // The value is copied only while a load runs, so after completion the last copied
                // value stays.
                _currentProgress = _currentOperation.progress;
            }
            return base.GetProgress();
        }
    }
}
