/*
 * Shows the tournament points won on a level and animates them into the day, week and month
 * tournament totals and positions. SetData must run first: it hides the group, stores the points,
 * previous scores and positions, and activates the group only when tournaments are enabled and the
 * finished level reaches the configured minimum. ShowPanel then fades the group in, pulses the
 * three icons and starts TPointsAnim, which counts the points across, steps the positions and
 * finally shows the real ones. _canShowPos links these steps: SetData sets it, OnDisable clears
 * it, and TPointsAnim only narrows it.
 */
using M3Tournaments;
using Match3Engine;
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIM3TournamentPanel : MonoBehaviour
{
    
    public CanvasGroup tGroup;
    public RectTransform tour1Img;
    public RectTransform tour2Img;
    public RectTransform tour3Img;

    public ParticleSystem tour1Particle;
    public ParticleSystem tour2Particle;
    public ParticleSystem tour3Particle;

    public TMP_Text tPointsCount;
    public TMP_Text tour1Count;
    public TMP_Text tour2Count;
    public TMP_Text tour3Count;
    public TMP_Text tour1Pos;
    public TMP_Text tour2Pos;
    public TMP_Text tour3Pos;
    public GameObject partEffect;

    private int _tPointsCount;
    private int _prevtDayScore;
    private int _prevtWeekScore;
    private int _prevtMonthScore;
    /// <summary>
    /// These hold the positions recorded by SetData. TPointsAnim changes them as it steps the
    /// displayed positions, so they match the snapshot only until the animation runs.
    /// </summary>
    private int _prevDayPos;
    private int _prevWeekPos;
    private int _prevMonthPos;
    private bool _canShowPos;

    public RectTransform fueTransform;

    private void OnDisable()
    {
        // Disabling the panel cancels position stepping until SetData records fresh positions.
        _canShowPos = false;
    }

    public void ShowPanel(bool closeAfterAnims = false,bool showFue = false)
    {

        if (tGroup.gameObject.activeSelf)
        {
            tGroup.DOFade(1f, 0.5f).OnComplete(() =>
            {
                tour1Img.DOScale(1.2f, 0.5f).OnComplete(() => { tour1Img.DOScale(1f, 0.5f);});
                tour1Particle.Play();
                tour2Img.DOScale(1.2f, 0.5f).OnComplete(() => { tour2Img.DOScale(1f, 0.5f); });
                tour2Particle.Play();
                tour3Img.DOScale(1.2f, 0.5f).OnComplete(() => { tour3Img.DOScale(1f, 0.5f); });
                tour3Particle.Play();
                
                StartCoroutine(TPointsAnim(closeAfterAnims));

                if (UIMainController.Instance.GetWindow<UILevelCompleteWindow>("LevelComplete").IsWindowVisible())
                {
                    GameController.Instance.FUE.TryShowFUEConditionsByName("dc_level_completed");
                }
                
            });
        }
    }

    IEnumerator TPointsAnim(bool closeWhenFinish)
    {
        int added = 0;
        int addedStep = 5;

        M3Tournament actualTDay = GameController.Instance.M3Tournaments.GetTournamentByType(M3TournamentType.Day);
        M3Tournament actualTWeek = GameController.Instance.M3Tournaments.GetTournamentByType(M3TournamentType.Week);
        M3Tournament actualTMonth = GameController.Instance.M3Tournaments.GetTournamentByType(M3TournamentType.Month);

        // Re-checks that all three tournaments still exist; this check can only turn position
        // display off, never back on.
        if (_canShowPos)
        {
            _canShowPos = actualTDay != null && actualTWeek != null && actualTMonth != null;
        }
        
        
        int dayCoef = 0;
        int weekCoef = 0;
        int monthCoef = 0;

        if (_canShowPos)
        {

            // Each coef is the number of points per position step, truncated toward zero to a
            // multiple of 5 so the running total can land on it. For example, 100 points while the
            // day position goes from 10 to 7 gives 100 / -3 = -33, and subtracting the remainder
            // -3 gives -30; the negative sign means the position number falls. When the division
            // yields fewer than 5 points per position, the coef becomes zero and stepping is off.
            if (actualTDay.Position != _prevDayPos)
            {
                dayCoef = (_tPointsCount / (actualTDay.Position - _prevDayPos));
                int rem = dayCoef % addedStep;
                dayCoef -= rem;
            }

            if (actualTWeek.Position != _prevWeekPos)
            {
                weekCoef = (_tPointsCount / (actualTWeek.Position - _prevWeekPos));
                int rem = weekCoef % addedStep;
                weekCoef -= rem;
            }

            if (actualTMonth.Position != _prevMonthPos)
            {
                monthCoef = (_tPointsCount / (actualTMonth.Position - _prevMonthPos));
                int rem = monthCoef % addedStep;
                monthCoef -= rem;
            }
        }
        
        int coef = 100;
        while (added < _tPointsCount)
        {
            // Each step is 5 times one plus the whole hundreds remaining, so large totals move
            // fast and the last hundred counts by 5. With 250 points the first step is 5 * (350 /
            // 100) = 15, and added stays a multiple of 5 until it is clamped to the total.
            added = Mathf.Min(added + (addedStep * ((coef + _tPointsCount - added)/ coef)), _tPointsCount);
            tour1Count.text = (_prevtDayScore + added).ToString();
            tour2Count.text = (_prevtWeekScore + added).ToString();
            tour3Count.text = (_prevtMonthScore + added).ToString();
            tPointsCount.text = (_tPointsCount - added).ToString();


            if (_canShowPos)
            {
                // A position moves one place each time added hits an exact multiple of the coef.
                // It stops moving once the shown position is 1 or less, so unknown positions of
                // zero or below never step.
                if (_prevDayPos > 1 && dayCoef != 0 && added % dayCoef == 0)
                {
                    tour1Pos.text = (_prevDayPos += (dayCoef > 0 ? 1 : -1)).ToString();
                    PlayPartEffect (tour1Pos.transform);
                }

                if (_prevWeekPos > 1 && weekCoef != 0 && added % weekCoef == 0)
                {
                    tour2Pos.text = (_prevWeekPos += (weekCoef > 0 ? 1 : -1)).ToString();
                    PlayPartEffect(tour2Pos.transform);
                }

                if (_prevMonthPos > 1 && monthCoef != 0 && added % monthCoef == 0)
                {
                    tour3Pos.text = (_prevMonthPos += (monthCoef > 0 ? 1 : -1)).ToString();
                    PlayPartEffect(tour3Pos.transform);
                }
            }

            yield return new WaitForSeconds(0.02f);

        }

        
        if (_canShowPos)
        {
            // The real positions overwrite the stepped values, so the final display is right even
            // when added never hit some multiples. Zero or negative positions show as ?.
            tour1Pos.text = actualTDay.Position <= 0 ? "?" : actualTDay.Position.ToString();
            tour2Pos.text = actualTWeek.Position <= 0 ? "?" : actualTWeek.Position.ToString();
            tour3Pos.text = actualTMonth.Position <= 0 ? "?" : actualTMonth.Position.ToString();
        }

        tPointsCount.text = "+" + _tPointsCount.ToString();

        // When closing, it waits a second after the count finishes, then fades out and deactivates
        // the group, so the next SetData has to reactivate it.
        if (closeWhenFinish && tGroup.gameObject.activeSelf)
        {
            yield return new WaitForSeconds(1f);
            tGroup.DOFade(0f, 0.5f).OnComplete(() => { tGroup.gameObject.SetActive(false); });
        }
    }


    public void SetData(LevelFinishData lfd,int finishedLevel)
    {
        
        tGroup.alpha = 0;
        _tPointsCount = lfd.tPoints;
        tPointsCount.text =  "+" + lfd.tPoints.ToString();
        MonoSingleton<ConnectionController>.Instance.HasInetConnection();

        tour1Pos.text = "?";
        tour2Pos.text = "?";
        tour3Pos.text = "?";
        // Below the minimum level, or with tournaments disabled, the group is deactivated and
        // ShowPanel then does nothing.
        if (!ResourceManager.GetTournamentSettings().disableTournaments && finishedLevel >= ResourceManager.GetTournamentSettings().minM3LevelForTournaments)
        {
            tGroup.gameObject.SetActive(true);

            _prevtDayScore = GameController.Instance.M3Tournaments.GetActualScoreByType(M3TournamentType.Day);
            _prevtWeekScore = GameController.Instance.M3Tournaments.GetActualScoreByType(M3TournamentType.Week);
            _prevtMonthScore = GameController.Instance.M3Tournaments.GetActualScoreByType(M3TournamentType.Month);

            tour1Count.text = _prevtDayScore.ToString();
            tour2Count.text = _prevtWeekScore.ToString();
            tour3Count.text = _prevtMonthScore.ToString();

            M3Tournament actualTDay = GameController.Instance.M3Tournaments.GetTournamentByType(M3TournamentType.Day);
            M3Tournament actualTWeek = GameController.Instance.M3Tournaments.GetTournamentByType(M3TournamentType.Week);
            M3Tournament actualTMonth = GameController.Instance.M3Tournaments.GetTournamentByType(M3TournamentType.Month);

            _canShowPos = actualTDay != null && actualTWeek != null && actualTMonth != null;

            if (_canShowPos)
            {
                _prevDayPos = actualTDay.Position;
                _prevWeekPos = actualTWeek.Position;
                _prevMonthPos = actualTMonth.Position;

                // Zero or negative positions are shown as ?, the same rule TPointsAnim applies at
                // the end.
                tour1Pos.text = _prevDayPos <= 0 ? "?" : _prevDayPos.ToString();
                tour2Pos.text = _prevWeekPos <= 0 ? "?" : _prevWeekPos.ToString();
                tour3Pos.text = _prevMonthPos <= 0 ? "?" : _prevMonthPos.ToString();
            }
        }
        else
        {
            tGroup.gameObject.SetActive(false);
            Debug.LogError("Can't get tournaments!");
        }
    }

    public void PlayPartEffect(Transform root)
    {
        var g = Instantiate(partEffect);
        g.transform.position = root.position;
        // The clone is destroyed after its ParticleSystem main duration, so the prefab is expected
        // to carry a ParticleSystem on its root.
        Destroy(g, g.GetComponent<ParticleSystem>().main.duration);
    }
}
