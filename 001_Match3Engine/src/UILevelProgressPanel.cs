/*
 * Drives the in-level HUD: the level number, remaining moves or time, tournament points and a row
 * of collect-goal slots keyed by chip id. Part of the level number display is handed to the
 * current match-3 getter's InitView. Move changes can animate through a DOTween scale pop, and
 * SetTimeLimitMode picks whether the moves block or the timer block is shown. Slots are created
 * from CollectSlotTemplate under CollectSlotsContainer and tracked in _slots until ClearSlots
 * removes them all.
 */
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class UILevelProgressPanel : MonoBehaviour
{
    public TMP_Text LevelNumLabel;

    public TMP_Text MovesCountLabel;

    public TMP_Text TimeLeftLabel;

    public TMP_Text TournamentPoints;

    public GameObject infinityIcon;

    public Transform CollectSlotsContainer;

    public RectTransform movesCountRoot;

    public ParticleSystem particle;

    /// <summary>
    /// Maps a chip id to its goal slot; AddSlot and GetSlot use the same id, and each id can appear
    /// only once.
    /// </summary>
    private Dictionary<int, UICollectTaskInfo> _slots = new Dictionary<int, UICollectTaskInfo>();

    /// <summary>
    /// Holds the shrink tween from the last animated SetMovesCount so that the next call can finish
    /// it first.
    /// </summary>
    private Tweener _movesTween;
    public GameObject CollectSlotTemplate;

    public void SetLevelNum(int levelNum)
    {
        GameManager.Match3Module.CurrentMatch3Getter.InitView(infinityIcon, LevelNumLabel, levelNum);
        // After the getter prepares the view, the icon is hidden and the plain number is written,
        // so a numbered level shows digits whatever InitView set.
        infinityIcon.SetActive(false);
        LevelNumLabel.text = levelNum.ToString();
    }

    public void SetInfLevelNum()
    {
        GameManager.Match3Module.CurrentMatch3Getter.InitView(infinityIcon, LevelNumLabel, -1);
    }

    public void SetNoLevelNum()
    {
        GameManager.Match3Module.CurrentMatch3Getter.InitView(infinityIcon, LevelNumLabel, -1);
    }

    public void SetSeqLevelNum(int levelNum, int levelCount)
    {
        LevelNumLabel.text = $"{levelNum}/{levelCount}";
    }

    public void SetMovesCount(int count, bool up = false)
    {
        if (_movesTween != null)
        {
            // Completing with callbacks runs any pending OnComplete, so the count from the earlier
            // call is written before this call changes the label.
            _movesTween.Complete(true);
        }

        if (up)
        {
            // Shrinks the label to zero over 0.3 s, swaps the text while it is invisible, then
            // scales it back to full size over another 0.3 s.
            _movesTween = MovesCountLabel.rectTransform.DOScale(0f, 0.3f).OnComplete(delegate
            {
                MovesCountLabel.text = count.ToString();
                MovesCountLabel.rectTransform.DOScale(1f, 0.3f);
            });
        }
        else
        {
            MovesCountLabel.text = count.ToString();
        }
    }

    public void SetTPointsCount(int count)
    {
        TournamentPoints.text = count.ToString();
    }

    private string GetTextFormat(int value)
    {
        return $"{value:D6}";
    }

    public void SetTimeLeft(float time)
    {
        // Negative time is clamped to zero, so the label never shows a negative timer.
        TimeLeftLabel.text = ToTimerFormat(Mathf.Max(0f, time));
    }

    public void SetTimeLimitMode(bool enabled)
    {
        // Toggles the labels' parent objects so that only one of the moves and timer blocks is
        // visible.
        MovesCountLabel.transform.parent.gameObject.SetActive(!enabled);
        TimeLeftLabel.transform.parent.gameObject.SetActive(enabled);
    }

    public void ClearSlots()
    {
        // With more than one slot, each slot plays its destroy animation; a single slot is
        // destroyed at once.
        if (_slots.Count > 1)
        {
            foreach (KeyValuePair<int, UICollectTaskInfo> slot in _slots)
            {
                slot.Value.DestroyWithAnim();
            }
        }
        else
        {
            foreach (KeyValuePair<int, UICollectTaskInfo> slot2 in _slots)
            {
                Object.Destroy(slot2.Value.gameObject);
            }
        }

        // The dictionary is emptied right away, even while animated slots are still on screen, so
        // new slots can reuse the same chip ids.
        _slots.Clear();
    }

    public UICollectTaskInfo AddSlot(int chipId)
    {
        GameObject gameObject = Object.Instantiate(CollectSlotTemplate, CollectSlotsContainer, worldPositionStays: false);
        UICollectTaskInfo component = gameObject.GetComponent<UICollectTaskInfo>();
        component.SetIcon(chipId);
        // Dictionary.Add throws if a slot for this chip id already exists, so call ClearSlots
        // before rebuilding the goals.
        _slots.Add(chipId, component);
        return component;
    }

    public UICollectTaskInfo GetSlot(int id)
    {
        UICollectTaskInfo value;
        if (_slots.Count > 0 && _slots.TryGetValue(id, out value))
        {
            return value;
        }

        // Unknown ids give null, so callers must check the result before updating a slot.
        return null;
    }

    private string ToTimerFormat(float t)
    {
        string text = string.Empty;
        // Splits the seconds into whole minutes and leftover whole seconds, each padded to two
        // digits: 125.7 gives 2 and 5, shown as 02:05, while minutes above 99 are printed in full.
        int num = Mathf.FloorToInt(t / 60f);
        int num2 = Mathf.FloorToInt(t - 60f * (float)num);
        text += num.ToString();
        if (text.Length < 2)
        {
            text = "0" + text;
        }

        text += ":";
        if (num2.ToString().Length < 2)
        {
            text += "0";
        }

        text += num2;
        return text;
    }
}
