/*
 * Runs the cached looping DOTween animations only on the HD graphics asset bundle variant. They
 * restart on enable and pause on disable, and on other variants Start pauses them.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class TweenDisabler : MonoBehaviour
{
    [SerializeField] private DOTweenAnimation[] _autoPlayTweeners;

    private void Start()
    {
        if (AppUtils.GetAssetBundleVariant() == AssetBundlesVariant.GraphicsHD)
        {
            OnEnable();
        }
        else
        {
            OnDisable();
        }
    }

    [ContextMenu("Cache")]
    public void Cache()
    {
        var tweeners = GetComponentsInChildren<DOTweenAnimation>(true);
        // Keeps only auto-playing tweens with infinite loops (-1), including those on inactive
        // children.
        _autoPlayTweeners = tweeners.Where(x => x.autoPlay && x.loops == -1).ToArray();
    }

    private void OnEnable()
    {
        if (AppUtils.GetAssetBundleVariant() != AssetBundlesVariant.GraphicsHD)
        {
            return;
        }

        for (int i = 0; i < _autoPlayTweeners.Length; i++)
        {
            _autoPlayTweeners[i].tween.Restart(true);
        }
    }

    private void OnDisable()
    {
        for (int i = 0; i < _autoPlayTweeners.Length; i++)
        {
            _autoPlayTweeners[i].tween.Pause();
        }
    }
}
