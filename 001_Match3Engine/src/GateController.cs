/*
 * Opens and closes a gate animation as objects tagged Character enter and leave its trigger. It
 * keeps a list of the characters inside. The OpenGateOut flag is raised on entry only while the
 * IdleGate clip plays, and cleared on exit only when the list is empty and OpenIdleGateOut plays.
 * Nothing happens while ActionManager is running, and listed quests that are not complete block
 * both changes. A click fires paramName as a trigger.
 */
using Assets.Scripts.Cutscene;
using Assets.Scripts.Quests;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Linq;

public class GateController : InteractableObject3D
{
    /// <summary>
    /// Characters currently inside the trigger; the same object is never added twice.
    /// </summary>
    private List<GameObject> _characters = new List<GameObject>();
    [SerializeField]
    private string paramName;
    [SerializeField]
    private Animator animator;

    private AnimatorClipInfo[] currentClipInfo;

    [SerializeField] private List<string> _bannedQuests;

    public override void OnClick(PointerEventData eventData)
    {
        base.OnClick(eventData);

        if (animator != null)
        {
            currentClipInfo = this.animator.GetCurrentAnimatorClipInfo(0);
            animator.SetTrigger(paramName);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (ActionManager.Instance.IsRunning)
        {
            return;
        }

        currentClipInfo = this.animator.GetCurrentAnimatorClipInfo(0);

        // Characters are recorded before the quest check, so one that enters while the gate is
        // blocked is still counted when it leaves.
        if (col.tag == "Character" && !_characters.Contains(col.gameObject))
        {
            _characters.Add(col.gameObject);
        }

        // An empty ban list skips the quest check entirely.
        if (_bannedQuests.Count > 0 && !IsActionAvailable())
        {
            return;
        }

        if (col.tag == "Character")
        {
            // An empty clip list is reported to the server instead of being read at index 0.
            if (currentClipInfo.Length == 0)
            {
                AppUtils.LogToUnityServer($"currentClipInfo array is EmptyOrNull: {name}, collider: {col.name}");
            }
            else if (currentClipInfo[0].clip.name == "IdleGate")
            {
                animator.SetBool("OpenGateOut", true);
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (ActionManager.Instance.IsRunning)
        {
            return;
        }

        currentClipInfo = this.animator.GetCurrentAnimatorClipInfo(0);

        if (col.tag == "Character" && _characters.Contains(col.gameObject))
        {
            _characters.Remove(col.gameObject);
        }

        if (_bannedQuests.Count > 0 && !IsActionAvailable())
        {
            return;
        }

        // Closing waits until the last tracked character has left.
        if (col.tag == "Character" && _characters.Count <= 0)
        {
            if (currentClipInfo.Length == 0)
            {
                AppUtils.LogToUnityServer($"currentClipInfo array is EmptyOrNull: {name}, collider: {col.name}");
            }
            else if (currentClipInfo[0].clip.name == "OpenIdleGateOut")
            {
                animator.SetBool("OpenGateOut", false);
            }
        }
    }

    private bool IsActionAvailable()
    {
        // Without an initialized quest system, the gate is treated as blocked.
        if (!QuestSystem.HasInstance || !QuestSystem.Instance.IsInitialized)
        {
            return false;
        }

        for (int i = 0; i < _bannedQuests.Count; i++)
        {
            var quest = QuestSystem.Instance.GetQuestByName(_bannedQuests[i]);

            // A listed quest that cannot be found does not block; only a found quest that is not
            // Complete does.
            if (quest != null && quest.Status != Quest.State.Complete)
            {
                return false;
            }
        }

        return true;
    }
}
