/*
 * Shows a line event as a chain of progress segments split at the event's checkpoint levels, with
 * a reward chest per checkpoint and a character on the current segment. OpenWindow reads the
 * part's level and checkpoints and lays out every element through UpdateAll. When the open
 * parameters mark a change, it steps one level back so Animate can replay the last gain. Animate
 * moves the current segment by one level and, if a reward is pending, flies that chest to the
 * reward panel; when the reward animation closes, the character jumps.
 */
using CustomTween;
using UnityEngine;

public class UILineEventWindow : UISpecialEventWindow
{
    [SerializeField]
    private UILineProgress[] _progressLines;
    [SerializeField]
    private UILineReward[] _lineRewards;
    [SerializeField]
    private UILineEventReward _lineEventReward;
    [SerializeField]
    private float _animationDelay;
    [SerializeField]
    private float _moveDuration;
    [SerializeField]
    private UILineEventCharacter _character;
    [SerializeField]
    private DOTweenHelper _doTweenHelper;
    [SerializeField]
    private GameObject _finalParticles;

    private LineEventPart _lineEventPart;
    private UISpecialEventParams _parameters;

    /// <summary>
    /// Level the window shows. It is one below the part's value while the change animation is still
    /// to play.
    /// </summary>
    private int _currentLevel;
    /// <summary>
    /// Index of the segment whose range holds _currentLevel. UpdateProgressLines sets it, and the
    /// character, Animate and CloseReward all use it.
    /// </summary>
    private int _currentLineIndex;

    /// <summary>
    /// Checkpoint levels from the part. Entry i is the end of segment i and the value of reward i,
    /// so there must be at least as many entries as lines and rewards.
    /// </summary>
    private readonly System.Collections.Generic.List<int> _values = new System.Collections.Generic.List<int>();

    public override void OpenWindow(SpecialEventItem specialEvent, UISpecialEventParams parameters = null)
    {
        // Base receives null; the changed flag is read later from _parameters by AnimateWithDelay
        // and Animate.
        base.OpenWindow(specialEvent, null);
        _lineEventReward.gameObject.SetActive(false);
        _parameters = parameters;
        _lineEventPart = _specialEvent.GetPart<LineEventPart>();
        _currentLevel = _lineEventPart.ProgressLevels;
        // With a change pending, the window starts one level lower so the layout shows the old
        // state and Animate then advances to the part's real level.
        if (_parameters != null && _parameters.changed)
        {
            _currentLevel--;
        }
        _values.Clear();
        _values.AddRange(_lineEventPart.GetProgressCheckPoints());
        UpdateAll();
        // Without an open animation the window is ready now. Otherwise OnWindowStateChanged starts
        // the animation once the state becomes Opened.
        if (windowAnimation == null)
        {
            AnimateWithDelay();
        }
    }

    public override void OnWindowStateChanged()
    {
        if (windowAnimation != null && CurrentState == WindowState.Opened)
        {
            AnimateWithDelay();
        }
    }

    public void CloseReward()
    {
        _lineEventReward.gameObject.SetActive(false);
        // Runs when the reward animation ends and moves the character to the segment recorded in
        // _currentLineIndex.
        _character.Jump(_progressLines[_currentLineIndex]);
    }

    public void OnRewardClick(int index)
    {
        ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("DetailRewardDialog", null,
            _lineEventPart.GetRewardData(index), _lineRewards[index].GetTooltipPoint());
    }

    public void PlayFinalParticles()
    {
        if (_finalParticles)
        {
            _finalParticles.SetActive(true);
        }
    }

    public void StopFinalParticles()
    {
        if (_finalParticles)
        {
            _finalParticles.SetActive(false);
        }
    }

    private void UpdateAll()
    {
        UpdateProgressLines();
        UpdateProgressLabels();
        UpdateLineRewards();
        UpdateCharacter();
        StopFinalParticles();
    }

    private void UpdateProgressLines()
    {
        for (int i = 0; i < _progressLines.Length; i++)
        {
            UILineProgress progressLine = _progressLines[i];
            // Segment i covers levels from the previous checkpoint (0 for the first) up to, but
            // not including, its own. With checkpoints 5 and 10 and level 7, segment 0 gets
            // InverseLerp(0,5,7)=1, while segment 1 gets 0.4 and becomes current.
            int beginValue = i <= 0 ? 0 : _values[i - 1];
            int endValue = _values[i];
            progressLine.SetPosition(Mathf.InverseLerp(beginValue, endValue, _currentLevel));
            // At or past the last checkpoint no segment matches, so the index keeps its earlier
            // value.
            if (_currentLevel >= beginValue && _currentLevel < endValue)
            {
                _currentLineIndex = i;
            }
        }
    }

    private void UpdateProgressLabels()
    {
        for (int i = 0; i < _progressLines.Length; i++)
        {
            UILineProgress progressLine = _progressLines[i];
            int beginValue = i <= 0 ? 0 : _values[i - 1];
            int endValue = _values[i];
            if (_currentLevel >= beginValue && _currentLevel < endValue)
            {
                progressLine.UpdateCurrentLevelLabel(_currentLevel);
            }
            else
            {
                progressLine.HideCurrentLevelLabel();
            }
        }
    }

    private void UpdateLineRewards()
    {
        for (int i = 0; i < _lineRewards.Length; i++)
        {
            // The reset undoes the reparent and move that Animate applies to a collected chest. A
            // chest stays visible only while its checkpoint is still ahead of the level.
            _lineRewards[i].ResetTransform();
            _lineRewards[i].gameObject.SetActive(_currentLevel < _values[i]);
            _lineRewards[i].SetData(_values[i]);
        }
    }

    private void UpdateCharacter()
    {
        _character.AttachToPlatform(_progressLines[_currentLineIndex]);
    }

    private void AnimateWithDelay()
    {
        // Nothing animates unless the window was opened with a change.
        if (_parameters == null || !_parameters.changed)
        {
            return;
        }

        InvokeHelper.Invoke(Animate, _animationDelay);
    }

    private void Animate()
    {
        // Checked again because this runs after a delay, by which time another OpenWindow may have
        // replaced _parameters.
        if (_parameters == null || !_parameters.changed)
        {
            return;
        }

        int beginValue = _currentLineIndex <= 0 ? 0 : _values[_currentLineIndex - 1];
        int endValue = _values[_currentLineIndex];
        UILineProgress progressLine = _progressLines[_currentLineIndex];
        // Moves the current segment from the fraction at the old level to the fraction at the
        // next. With checkpoints 5 and 10 and level 7, it moves from 0.4 to 0.6.
        progressLine.AnimatePosition(Mathf.InverseLerp(beginValue, endValue, _currentLevel),
            Mathf.InverseLerp(beginValue, endValue, _currentLevel + 1), _moveDuration);
        // Runs when the move finishes: the level catches up and the labels refresh before any
        // pending reward is shown.
        InvokeHelper.Invoke(() =>
        {
            _currentLevel++;
            UpdateProgressLabels();
            LineRewardsList rewardsList = _lineEventPart.GetPendingReward();
            if (rewardsList != null)
            {
                Transform chestTransform = _lineRewards[_currentLineIndex].transform;
                // The chest is reparented to the reward panel and tweened there. The pending
                // reward is taken only after its data has been set on the panel.
                chestTransform.parent = _lineEventReward.ChestRoot;
                _doTweenHelper.Play(chestTransform, chestTransform.position, _lineEventReward.ChestRoot.position,
                    "MoveChest");
                _lineRewards[_currentLineIndex].PlayParticles();
                _lineEventReward.gameObject.SetActive(true);
                _lineEventReward.Reward.SetData(rewardsList.rewardsList);
                _lineEventReward.PlayRewardAnimationWithDelay(CloseReward);
                _lineEventPart.TakePendingReward();
                BringToTheForeground();
            }
        }, _moveDuration);
    }
}
