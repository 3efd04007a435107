/*
 * Abstract base for board elements that combines serialized lock flags, abstract hooks for
 * matching, input, highlighting and a parent/child hierarchy, and helpers around a legacy
 * Animation component. Each lock getter defers to the element returned by GetChild(true), so
 * nested elements report the flags of the element at the end of that chain rather than their own
 * field. Mechanic settings and audio data are resolved through the game-wide match-3 module on
 * every access, keyed by the current level's match-3 type and the subclass's MechSetName.
 */
using UnityEngine;
using System.Collections.Generic;
using Match3Engine;
using Core.InputModule.GameHandlers;
using System;
using Match3Engine.Core;

namespace Match3Engine.Core
{
public abstract class Element : MonoBehaviour, IElement, IPackable, IAudioFX
{
    #region Base Property

    /// <summary>
    /// The FormerlySerializedAs attributes let scene and prefab data saved under the unprefixed
    /// names load into these fields.
    /// </summary>
    [Header("Element Properties"), SerializeField]
    [UnityEngine.Serialization.FormerlySerializedAs("id")]
    protected int _id;

    [SerializeField]
    [UnityEngine.Serialization.FormerlySerializedAs("collectId")]
    protected int _collectId;

    [SerializeField]
    [UnityEngine.Serialization.FormerlySerializedAs("lockSwap")]
    private bool _lockSwap;

    [SerializeField]
    [UnityEngine.Serialization.FormerlySerializedAs("lockGravity")]
    private bool _lockGravity;

    [SerializeField]
    [UnityEngine.Serialization.FormerlySerializedAs("lockMatch")]
    protected bool _lockMatch;

    [SerializeField]
    [UnityEngine.Serialization.FormerlySerializedAs("lockReplace")]
    private bool _lockReplace;

    [SerializeField] private bool _lockMatchNear;

    [SerializeField] protected Animation _animation;
    
    [SerializeField] protected string _tapAnimClipName;

    public int Id
    {
        get { return _id; }
        set { _id = value; }
    }

    /// <summary>
    /// Thuộc tính này để check element đó có thể thu lại hay không 
    /// </summary>
    public int CollectId
    {
        get { return _collectId; }
    }

    public abstract int X { get; }
    public abstract int Y { get; }
    public virtual bool LockGravity
    {
        get
        {
            // The child's getter applies the same rule, so the lookup recurses until an element
            // with no child answers from its own field, and only that element's value counts.
            Element lastChildElement = GetChild(true);
            return (lastChildElement != null) ? lastChildElement.LockGravity : _lockGravity;
        }
        // The setter writes only this element's field, which the getter ignores while a child
        // exists.
        set { _lockGravity = value; }
    }
    public virtual bool LockMatch
    {
        get
        {
            Element lastChildElement = GetChild(true);
            return (lastChildElement != null) ? lastChildElement.LockMatch : _lockMatch;
        }
        set { _lockMatch = value; }
    }

    public bool LockMatchNear
    {
        get
        {
            Element lastChildElement = GetChild(true);
            return (lastChildElement != null) ? lastChildElement.LockMatchNear : _lockMatchNear;
        }
        set { _lockMatchNear = value; }
    }

    public bool LockReplace
    {
        get
        {
            Element lastChildElement = GetChild(true);
            return (lastChildElement != null) ? lastChildElement.LockReplace : _lockReplace;
        }
        set { _lockReplace = value; }
    }
    public bool LockSwap
    {
        get
        {
            Element lastChildElement = GetChild(true);
            return (lastChildElement != null) ? lastChildElement.LockSwap : _lockSwap;
        }
        set { _lockSwap = value; }
    }

    public virtual string MechSetName
    {
        get
        {
            // Subclasses must override this, because the base logs an error and returns an empty
            // name that MechSet then uses as its lookup key.
            Debug.LogErrorFormat("NOT IMPLEMENT GetMechSettingsName {0}", name);
            return string.Empty;
        }
    }

    public MechanicSet MechSet
    {
        get
        {
            // The lookup runs again on each access with no caching, combining the current level's
            // match-3 type with the subclass's set name.
            return GameManager.Match3Module.GetMechanicSetByName(LevelLoadController.Match3Type, MechSetName);
        }
    }

    public TileAudioFXData AudioFXData
    {
        get { return MechSet.audioFXData; }
    }

    #endregion

    #region Abstract Method to implement for any Element

    public abstract bool OnMatch();

    public abstract bool OnExplode();

    public abstract bool OnMatchNear(int nearId);

    public abstract bool OnClear();

    public abstract void OnFocused();

    public abstract void OnUnfocused();

    public abstract void OnPressDown(IHandlerVisitor visitor);

    public abstract void OnPressUp(IHandlerVisitor visitor);

    public abstract void OnClick(IHandlerVisitor visitor);

    public abstract void OnSwap(IHandlerVisitor visitor, Side swapSide);

    public abstract void OnMove(IHandlerVisitor visitor, Vector3 position, Side side);

    public abstract void OnHighlight(float duration, float delay = 0, float fadePower = 0.7f);

    public abstract void OnUnHighlight(float duration, float delay = 0);

    public abstract void OnUpdate(float dTime);

    public abstract Element Parent
    {
        get;
        set;
    }

    public abstract Element GetChild(bool last = false);

    public abstract List<Element> GetChilds();

    public abstract T GetChild<T>(bool last = false) where T : Element;

    public abstract void Remove(Element element);

    public abstract void Insert(Element element, int index = 0);

    #endregion

    #region Optional Virtual Method for each Type of Element

    public virtual void OnRemoved(Element element)
    {
    }

    public virtual void OnInsert(Element element)
    {
    }

    public virtual bool CanInteract()
    {
        return true;
    }

    #endregion

    #region Useful methods

    public virtual Vector3 GetElementCenter()
    {
        return transform.position;
    }

    public virtual void PlayAnimation(string name, bool queued = false)
    {
        // A missing Animation component or an unknown clip name makes the call a silent no-op, and
        // queued playback waits for the current clip to finish.
        if (_animation == null || _animation.GetClip(name) == null)
        {
            return;
        }

        if (!queued)
        {
            _animation.Play(name);
        }
        else
        {
            _animation.PlayQueued(name);
        }
    }

    public virtual void StopAnimation()
    {
        if (_animation == null)
        {
            return;
        }

        var animState = GetCurrentPlayingAnimationState();
        if (animState)
        {
            // Moving the playing state to its end and sampling applies the clip's final pose, so
            // the object stops in its end state instead of wherever playback had reached.
            animState.time = animState.length;
            _animation.Sample();
        }

        _animation.Stop();
    }

    public virtual void PlayIdleAnimation(bool queued = false)
    {
        if (queued)
        {
            // Both branches play the clip named "Idle" and differ only in queueing, so an object
            // without that clip stays unchanged.
            PlayAnimation("Idle", queued);
        }
        else
        {
            PlayAnimation("Idle");
        }
    }

    public float GetAnimationLength(string animName)
    {
        // A clip that is not on the component gives a length of zero rather than an error.
        if (!_animation.GetClip(animName))
        {
            return 0f;
        }
        return _animation[animName].length;
    }

    #region Private methods

    private AnimationState GetCurrentPlayingAnimationState()
    {
        if (!_animation.isPlaying)
        {
            return null;
        }
        // Enumerating the component yields its animation states, and the first one reported as
        // playing is returned, so when several clips are playing only one is picked.
        foreach (AnimationState animState in _animation)
        {
            if (_animation.IsPlaying(animState.name))
            {
                return animState;
            }
        }
        return null;
    }
    #endregion


    #endregion
}
}
