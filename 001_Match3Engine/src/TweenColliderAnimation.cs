/*
 * Plays DOTween animations while Character-tagged colliders are inside this trigger, and rewinds
 * and pauses them when the last one leaves. Entering characters are tracked in a list, so
 * overlapping characters keep the tweens running. Both handlers can be skipped while ActionManager
 * is running. Toggling is held back while any listed quest exists but is not complete.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Cutscene;
using Assets.Scripts.Quests;
using DG.Tweening;
using UnityEngine;

public class TweenColliderAnimation : MonoBehaviour
{
    [SerializeField]
    private bool CheckIfActionManagerIsRunning;

    [SerializeField]
    private List<DOTweenAnimation> DoTweens = new List<DOTweenAnimation>();
    [SerializeField] 
    private List<string> _bannedQuests;

    private List<GameObject> _characters = new List<GameObject>();

    private void OnTriggerEnter(Collider col)
    {
        if (ActionManager.Instance.IsRunning && CheckIfActionManagerIsRunning) return;
        
        if (col.tag == "Character" && !_characters.Contains(col.gameObject))
        {
            _characters.Add(col.gameObject);
        }
        // With no banned quests, entry skips the quest check. Exit always checks, so it also waits
        // for QuestSystem to initialize.
        if (_bannedQuests.Count>0 && !IsActionAvailable())
        {
            return;
        }
        if (col.tag == "Character")
        {
            ToggleTweens(true);
        }
        
    }

    private void OnTriggerExit(Collider col)
    {
        if (ActionManager.Instance.IsRunning && CheckIfActionManagerIsRunning) return;
        
        if (col.tag == "Character" && _characters.Contains(col.gameObject))
        {
            _characters.Remove(col.gameObject);
        }
        if (!IsActionAvailable())
        {
            return;
        }
        // For example, with two characters inside and one leaving, the count is 1 and the tweens
        // keep playing.
        if (col.tag == "Character" && _characters.Count <= 0)
        {
            ToggleTweens(false);
        }

    }

    private bool IsActionAvailable()
    {
        if (!QuestSystem.HasInstance || !QuestSystem.Instance.IsInitialized)
        {
            return false;
        }
        for (int i = 0; i < _bannedQuests.Count; i++)
        {
            Quest q = QuestSystem.Instance.GetQuestByName(_bannedQuests[i]);
            // A quest name the system does not know returns null and does not block.
            if (q != null && q.Status != Quest.State.Complete)
            {
                return false;
            }
        }
        return true;
    }

    private void ToggleTweens(bool toggle)
    {
        for (int i = 0; i < DoTweens.Count; i++)
        {
            if (toggle)
            {
                DoTweens[i].enabled = true;
                DoTweens[i].DORestart();
                continue;
            }
            // Restarting and then pausing rewinds each tween to its start and holds it there.
            DoTweens[i].DORestart();
            DoTweens[i].DOPause();
        }
    }

    [ContextMenu("Fill")]
    public void Fill()
    {
        // Replaces the list with every DOTweenAnimation on this object and its children, inactive
        // ones included.
        DoTweens = GetComponentsInChildren<DOTweenAnimation>(true).ToList<DOTweenAnimation>();
    }
}
