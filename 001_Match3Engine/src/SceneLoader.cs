/*
 * Persistent singleton that loads one scene at a time behind the loading-screen window. Load sets
 * a busy flag and starts a coroutine that waits for the window's animation to end and runs the
 * optional pre-load action. It then loads the scene asynchronously, holding activation until Unity
 * reports 0.9 progress. It reports progress, records the scene name and clears the flag before
 * calling onComplete.
 */
using System;
using System.Collections;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoSingleton<SceneLoader>
{
    public const string Match3SceneName = "Match3Scene";

    public string CurrentSceneName;

    /// <summary>
    /// Set while a load is running; Load calls made meanwhile are dropped and their callbacks never
    /// run.
    /// </summary>
    private bool _loadingQueue = false;
    
    /// <summary>
    /// Keeps the loader alive across the scene changes it performs.
    /// </summary>
    protected override void Init()
    {
        DontDestroyOnLoad(this);
    }
    
    // The match-3 level set in LevelLoadController starts in its own scene.
    public void TryStartMatch3()
    {
        // Passes no-op callbacks because the coroutine invokes both progress and onComplete
        // without null checks.
        Load(Match3SceneName, () => { }, p => { });
    }

    public void Load(string name, Action onComplete, Action<float> progress, Action actionBeforeLoad = null)
    {
        if (_loadingQueue)
        {
            return;
        }
        _loadingQueue = true;
        var sceneLoadingScreen = UIMainController.Instance.GetWindow<UISceneLoadingScreen>("SceneLoadingScreen");
        StartCoroutine(LoadAfterAnimation(name, () => sceneLoadingScreen.IsWindowPlayAnim(), onComplete, progress, actionBeforeLoad));
    }

    private IEnumerator LoadAfterAnimation(string name, Func<bool> isAnimationPlaying, Action onComplete, Action<float> progress, Action actionBeforeLoad = null)
    {
        while (isAnimationPlaying.Invoke())
        {
            yield return null;
        }

        EventHelper.SafeCall(actionBeforeLoad);
        yield return new UnityEngine.WaitForEndOfFrame();
        
        var loadGardenSceneAsyncOperation = SceneManager.LoadSceneAsync(name);
        loadGardenSceneAsyncOperation.allowSceneActivation = false;
        // While activation is disabled, Unity stops progress at 0.9, so this waits until
        // everything but activation is finished.
        while (!UnityEngine.Mathf.Approximately(loadGardenSceneAsyncOperation.progress, 0.9f))
        {
            yield return null;
        }
        
        loadGardenSceneAsyncOperation.allowSceneActivation = true;
        progress.Invoke(loadGardenSceneAsyncOperation.progress);
        
        while (!loadGardenSceneAsyncOperation.isDone)
        {
            yield return null;
        }
        
        progress.Invoke(1f);
        CurrentSceneName = name;
        

        yield return new UnityEngine.WaitForEndOfFrame();
        loadGardenSceneAsyncOperation = null;
        // Cleared before onComplete, so the callback can start another load.
        _loadingQueue = false;
        onComplete.Invoke();
    }
}
