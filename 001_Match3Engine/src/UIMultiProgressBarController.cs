/*
 * A progress bar over several check points (the battle pass's goals): Init takes the check points and
 * the score, SetData moves it to a score; the fill (0 to 1) is the score's share of the last check point.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIMultiProgressBarController : UIProgress
{
    [SerializeField] private Image _fill;

    private List<int> _checkpoints = new List<int>();

    public void Init(List<int> checkpoints, int score)
    {
        _checkpoints = checkpoints;
        SetData(score);
    }

    public void SetData(int score)
    {
        int max = _checkpoints.Count > 0 ? _checkpoints[_checkpoints.Count - 1] : 0;
        _fill.fillAmount = max > 0 ? Mathf.Clamp01((float)score / max) : 0f;
    }

    public override void SetData(int maxValue, int needValue, int oldValue, bool needAnimation, bool isFull = false)
    {
        _fill.fillAmount = maxValue > 0 ? Mathf.Clamp01((float)needValue / maxValue) : 0f;
    }
}
