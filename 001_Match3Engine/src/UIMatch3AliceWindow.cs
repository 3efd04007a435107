/*
 * Window showing an animated Spine character over the match-3 board. ShowAlice records the happy
 * and event state and shifts the first child by the event offset when an event is visible. It then
 * opens and raises the window and plays a one-shot animation followed by a looping idle.
 * OnStartPlayingAlice is raised with the animation name each time playback starts.
 */
using System;
using System.Collections;
using Spine.Unity;
using UnityEngine;

public class UIMatch3AliceWindow : UIBaseWindow
{
    [SerializeField]
    public SkeletonGraphic _characterSpine;

    [SerializeField]
    private string _happyAnimName;

    [SerializeField]
    private string _happyIdleAnimName;

    [SerializeField]
    private string _sadAnimName;

    [SerializeField]
    private string _sadIdleAnimName;

    [SerializeField]
    private Vector2 _eventOffset;

    private Coroutine CurrentAnimationRoutine;

    public string HappyAnimName
    {
        get
        {
            return this._happyAnimName;
        }
    }

    public bool EventVisible
    {
        get;
        set;
    }

    public Vector2 EventOffset => this._eventOffset;

    public bool Happy
    {
        get;
        set;
    }

    public event Action<string> OnStartPlayingAlice;

    public void ShowAlice(bool happy, bool eventVisible = false)
    {
        this.Happy = happy;
        this.EventVisible = eventVisible;
        // The offset moves only the first child, leaving the window root in place.
        this.transform.GetChild(0).localPosition =
            !eventVisible ? Vector2.zero : this._eventOffset;
        this.OpenWindow();
        this.BringToTheForeground();

        if (happy)
        {
            this.PlayAnimation(this._happyAnimName, this._happyIdleAnimName);
        }
        else
        {
            this.PlayAnimation(this._sadAnimName, this._sadIdleAnimName);
        }
    }

    public void ShowAlice(string animation, string idleAnimation, bool eventVisible = false)
    {
        this.EventVisible = eventVisible;
        this.transform.GetChild(0).localPosition =
            !eventVisible ? Vector2.zero : this._eventOffset;
        this.OpenWindow();
        this.BringToTheForeground();
        this.PlayAnimation(animation, idleAnimation);
    }

    public void HideAlice(bool happy)
    {
        CloseWindow();
    }

    public void PlayAnimation(string animName, string idleAnimName)
    {
        // Only the latest coroutine handle is stored, and Stop acts on that one.
        if (this.CurrentAnimationRoutine != null)
        {
            this.StopCoroutine(this.CurrentAnimationRoutine);
        }
        this.CurrentAnimationRoutine = this.StartCoroutine(this.PlayAnimationCoroutine(animName, idleAnimName));
        EventHelper.SafeCall(OnStartPlayingAlice, animName);
    }

    public void Stop()
    {
        this.StopCoroutine(this.CurrentAnimationRoutine);
    }

    private IEnumerator PlayAnimationCoroutine(string animName, string idleAnimName)
    {
        // Waits exactly the clip's duration, then switches track 0 to the looping idle; a 1.5 s
        // clip swaps to idle after 1.5 s.
        var time = this._characterSpine.SkeletonData.FindAnimation(animName).Duration;

        // Track 0 plays the clip once without looping.
        this._characterSpine.AnimationState.SetAnimation(0, animName, false);

        yield return new WaitForSeconds(time);

        this._characterSpine.AnimationState.SetAnimation(0, idleAnimName, true);
    }
}
