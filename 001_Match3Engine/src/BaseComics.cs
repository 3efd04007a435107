/*
 * Shows a timed panel that closes itself after _lifeTime seconds, or earlier when Close is called.
 * Closing plays the close animation, waits _closeDelay seconds, runs the callback passed to Open,
 * then destroys the GameObject. Open must run before Close, because Open fetches the animation
 * component that Close uses.
 */
using System;
using System.Collections;
using UnityEngine;

public class BaseComics : MonoBehaviour
{
    public string Name;

    [SerializeField] private float _lifeTime;
    [SerializeField] private float _closeDelay;

    private UITweenWindowAnimation _animation;
    private Action _callback;
    private Coroutine _openRoutine;
    
    public void Open(Action callback)
    {
        _callback = callback;
        _animation = GetComponent<UITweenWindowAnimation>();
        _openRoutine = StartCoroutine(OpenRoutine());
    }

    private IEnumerator OpenRoutine()
    {
        yield return new WaitForSeconds(_lifeTime);
        // Cleared before Close so that Close does not stop the coroutine that is calling it.
        _openRoutine = null;
        Close();
    }

    private IEnumerator CloseRoutine()
    {
        yield return new WaitForSeconds(_closeDelay);
        if(_callback!=null)_callback();
        Destroy(gameObject);
    }

    public void Close()
    {
        if (_openRoutine != null)
        {
            StopCoroutine(_openRoutine);
            _openRoutine = null;
        }
        _animation.PlayCloseAnimation();
        StartCoroutine(CloseRoutine());
    }
}
