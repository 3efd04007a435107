/*
 * Wraps a single DOTween tween as a building animation that can be played or killed.
 */
using DG.Tweening;

public class BuildingTweener : IBuildingAnimation
{
    private Tween _tween;

    public BuildingTweener(Tween tween)
    {
        _tween = tween;
    }

    public void Play()
    {
        _tween.Play();
    }

    public void Kill()
    {
        _tween.Kill();
    }
}
