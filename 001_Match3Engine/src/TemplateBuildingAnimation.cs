/*
 * Plays a set of scriptable animation templates together on the building when it is clicked, and
 * ignores further clicks until the longest one has finished. Each template is reset on a cached
 * wrapper of this GameObject before a new animation is built from it at normal duration.
 */
using DG.Tweening;
using UnityEngine;

public class TemplateBuildingAnimation : BuildingAnimation
{

    [SerializeField] private ScriptableAnimation[] _templateAnimations;

    private CachedGameObject _currentGO;
    private float _endTime;

    public override void AnimateClick()
    {
        // Clicks during a running playback are dropped.
        if (Time.time < _endTime)
            return;

        if (_currentGO == null)
            _currentGO = CachedGameObject.CreateCachedGameObject(gameObject);

        var endTime = 0f;
        for (var i = 0; i < _templateAnimations.Length; i++)
        {
            CreateAnimationAndReset(_currentGO, _templateAnimations[i], 1f).Play();
            // Tracks the longest template so the lock covers all of them; for example, durations
            // 0.4 and 1.2 lock clicks for 1.2 seconds.
            endTime = Mathf.Max(_templateAnimations[i].CalculateDuration(), endTime);
        }

        _endTime = Time.time + endTime;
    }

    private IBuildingAnimation CreateAnimationAndReset(CachedGameObject go, ScriptableAnimation tmplAnimation, float durationMultiplier)
    {
        tmplAnimation.Reset(go);
        var animation = tmplAnimation.CreateAnimation(go, new ScriptableAnimationParams(), durationMultiplier);
        return animation;
    }

    public void SetAnimations(ScriptableAnimation[] animations)
    {
        _templateAnimations = animations;
    }

    public ScriptableAnimation[] GetScriptableAnimations()
    {
        return _templateAnimations;
    }
}
