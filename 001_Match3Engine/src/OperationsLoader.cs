/*
 * Runs an array of game load operations, reports their average progress every frame and signals
 * the outcome once. LoadAsync waits for Unity's Caching to be ready. Each pass of DoNextOperation
 * then starts every not-yet-started async operation up to the first unfinished sync operation,
 * starts that one and stops. The sync operation's completion starts the next pass. Update detects
 * when all operations are done, calls the done callback with true and destroys the loader, while
 * Abort stops it and reports false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class OperationsLoader : MonoBehaviour {
    private bool _isDone;
    private GameLoadOperation[] _operations;
    private Action<bool> _onComplete;
    private Action<float> _onProgress;
    private bool _isAborted;
    /// <summary>
    /// Holds the async operations already started, so later passes do not call their Do again.
    /// </summary>
    private readonly HashSet<GameLoadOperation> _startedAsync = new HashSet<GameLoadOperation>();

    private void Awake() {
        DontDestroyOnLoad(this);
    }

    private void Update() {
        if(!_isDone) {
            _onProgress.InvokeNullable(GetProgress(_operations));
        }
        // Because a null array counts as complete, the loader destroys itself on its first Update
        // unless LoadAsync was called before then.
        if(IsAllOperationsCompleted(_operations)) {
            OnAllOperationsCompleted();
        }
    }

    public void LoadAsync(GameLoadOperation[] operations, Action<float> onProgress = null, Action<bool> onDone = null) {
        _operations = operations;
        _onComplete = onDone;
        _onProgress = onProgress;

        _isDone = false;
        StartCoroutine(LoadAsyncRoutine(operations));
    }

    private IEnumerator LoadAsyncRoutine(GameLoadOperation[] operations) {
        while(!Caching.ready) {
            yield return null;
        }

        yield return DoNextOperation();
    }

    private IEnumerator DoNextOperation() {
        // Waiting a frame means an operation that completes inside its own Do starts the next pass
        // on a later frame, not within this loop.
        yield return null;

        for(int i = 0; i < _operations.Length; i++) {
            GameLoadOperation currentOperation = _operations[i];
            // Example: for [A async, B sync, C async], the first pass starts A and B and breaks; C
            // starts in the pass after B completes.
            if(!currentOperation.isDone) {
                if(!currentOperation.doAsync) {
                    Debug.Log(string.Format("DoOperation {0}, timeFromStart: {1}", currentOperation.GetType().ToString(),Time.realtimeSinceStartup));
                    currentOperation.OnComplete(OnOperationComplete);
                    currentOperation.Do();
                    break;
                } else if(_startedAsync.Add(currentOperation)) {
                    Debug.Log(string.Format("DoOperation {0}, timeFromStart: {1}", currentOperation.GetType().ToString(), Time.realtimeSinceStartup));
                    currentOperation.Do();
                }
            }            
        }
    }

    private void OnOperationComplete(GameLoadOperation operation) {
        if(!_isAborted && !IsAllOperationsCompleted(_operations)) {
            StartCoroutine(DoNextOperation());
        }
    }

    private bool IsAllOperationsCompleted(GameLoadOperation[] operations) {
        if(operations != null) {
            for(int i = 0; i < operations.Length; i++) {
                if(!operations[i].isDone) {
                    return false;
                }
            }
        }
        return true;
    }

    private void OnAllOperationsCompleted() {
        _operations = null;
        _isDone = true;
        if(_onComplete != null) {
            _onComplete(true);
            _onComplete = null;
        }
        Destroy(gameObject);
    }

    public float GetProgress(GameLoadOperation[] operations) {
        if(operations != null) {
            float resultProgress = 0f;
            float operationProgress = 0f;
            for(int i = 0; i < operations.Length; i++) {
                operationProgress = operations[i].GetProgress();
                // An operation reporting NaN adds nothing but still counts in the divisor: 1, 0.5
                // and NaN give 1.5 / 3 = 0.5.
                if(!float.IsNaN(operationProgress)) {
                    resultProgress += operationProgress;
                }
            }
            return resultProgress / operations.Length;
        }

        return 1f;
    }

    public void Abort() {
        _isAborted = true;
        StopAllCoroutines();
        if(_onComplete != null) {
            _onComplete(false);
            _onComplete = null;
        }
        Destroy(gameObject);
    }
}
