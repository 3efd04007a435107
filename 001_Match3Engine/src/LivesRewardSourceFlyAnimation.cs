/*
 * Reward animation that flies life icons from a start rect to the hearts target of the shared
 * RewardAnimController. Init stores the amount and the callbacks. PlayAnimation builds
 * Bezier-curve flight parameters and returns a promise that resolves when the flight finishes.
 * KillAnimation stops the controller's current reward animation.
 */
using System;
using RSG;
using UnityEngine;

public class LivesRewardSourceFlyAnimation : BaseRewardSourceAnimation
{
    [SerializeField] private RectTransform _startPosition;
    [SerializeField] private RewardAnimSetting _flySettings;
    [SerializeField] private AssetBundleGameObject _flyPrefabSource;
    
    private int _amount;
    private Action _onAnimStart;
    private Action _onAnimComplete;

    public override void Init(int amount, System.Action onAnimStart = null, System.Action onAnimComplete = null)
    {
        _amount = amount;
        _onAnimStart = onAnimStart;
        _onAnimComplete = onAnimComplete;
    }

    public override IPromise PlayAnimation()
    {
        var promise = new Promise();
        
        UIFlyingAnimParams uiFlyingAnimParams = new UIFlyingAnimParams();
        uiFlyingAnimParams.startPoint = _startPosition.position;
        // The end point is read when the animation starts, so it uses the hearts rect's position
        // at that moment.
        uiFlyingAnimParams.endPoint = MonoSingleton<RewardAnimController>.Instance.HeartsEndRect.position;
        uiFlyingAnimParams.totalRewardCount = _amount;
        uiFlyingAnimParams.flyingAnimType = FlyingElementAnimType.BezierCurve;
        uiFlyingAnimParams.flyingSettings = _flySettings;
        uiFlyingAnimParams.spawnPrefab = _flyPrefabSource.GetSource();
        uiFlyingAnimParams.onFlyingStarted = () =>
        {
            _onAnimStart?.Invoke();
        };
        uiFlyingAnimParams.onFlyingFinished = () =>
        {
            // Callers waiting on the returned promise continue only when the flight finishes. If
            // onFlyingFinished never fires, the promise stays pending.
            promise.Resolve();
            _onAnimComplete?.Invoke();
        };
        
        MonoSingleton<RewardAnimController>.Instance.PlayRewardAnimation(uiFlyingAnimParams);

        return promise;
    }

    public override void KillAnimation()
    {
        MonoSingleton<RewardAnimController>.Instance.KillRewardAnimation();
    }
}
