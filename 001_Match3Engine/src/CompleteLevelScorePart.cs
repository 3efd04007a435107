/*
 * Shows the points a level just added to a scorable special event. OnOpen closes the part at once
 * when that score is zero or less or the event is at its max score. Otherwise it marks the score
 * as shown, fades the group in over 0.5 s and then counts the label up every 0.05 s, spawning a
 * particle effect on each tick, ending on the total with a plus sign.
 */
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class CompleteLevelScorePart : BaseUIPartDialog
{
    public CanvasGroup tGroup;
    public TMP_Text tPointsCount;
    public GameObject partEffect;
    public RectTransform fueTransform;

    [SerializeField] private int _animAddedStep = 2;
    [SerializeField] private int _animCoefficient = 10;

    private SpecialEvents.IScorableEvent _scorableEventItem;
    private int _tPointsCount;

    protected override void OnOpen(object[] param)
    {
        base.OnOpen(param);

        _scorableEventItem = _specialEvent as SpecialEvents.IScorableEvent;
        _tPointsCount = _scorableEventItem.LastAddedScore;
        if (_tPointsCount <= 0 || _scorableEventItem.IsMaxScore())
        {
            CloseImmideatly();
            return;
        }

        _scorableEventItem.LastShownScore = _scorableEventItem.Score;
        tGroup.gameObject.SetActive(true);

        tGroup.alpha = 0f;
        tPointsCount.text = 0.ToString();

        MonoSingleton<ConnectionController>.Instance.HasInetConnection(false);

        if (tGroup.gameObject.activeSelf)
        {
            tGroup.DOFade(1f, 0.5f).OnComplete(() => StartCoroutine(TPointsAnim()));
        }
    }

    private IEnumerator TPointsAnim()
    {
        int added = 0;
        while (added < _tPointsCount)
        {
            // Integer division keeps each step at least _animAddedStep and makes the steps shrink
            // near the end. With the defaults 2 and 10 and a total of 25, the label reads 6, 10,
            // 14, 18, 20, 22, 24, 26, so it can pass the total before the final text replaces it.
            added += _animAddedStep * ((_animCoefficient + _tPointsCount - added) / _animCoefficient);
            tPointsCount.text = added.ToString();
            PlayPartEffect(tPointsCount.transform);
            yield return new WaitForSeconds(0.05f);
        }
        tPointsCount.text = "+" + _tPointsCount;
    }

    public void PlayPartEffect(Transform root)
    {
        GameObject tEffect = Instantiate(partEffect);
        tEffect.transform.position = root.position;
        Destroy(tEffect, tEffect.GetComponent<ParticleSystem>().main.duration);
    }
}
