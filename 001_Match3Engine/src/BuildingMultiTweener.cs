/*
 * Groups several DOTween tweens so they play or are killed together, in array order, as one
 * building animation.
 */
using DG.Tweening;

public class BuildingMultiTweener : IBuildingAnimation
{
    private Tween[] _tweens;

    public BuildingMultiTweener(Tween[] tweens)
    {
        _tweens = tweens;
    }

    public void Kill()
    {
        for (int i = 0; i < _tweens.Length; i++)
        {
            _tweens[i].Kill();
        }
    }

    public void Play()
    {
        for (int i = 0; i < _tweens.Length; i++)
        {
            _tweens[i].Play();
        }
    }
}
