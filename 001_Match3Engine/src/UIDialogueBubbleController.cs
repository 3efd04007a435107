using System.Collections.Generic;
using System.Linq;
using CharacterSystem;
using UnityEngine;

/// <summary>
/// Keeps a pool of dialogue bubbles under _bubbleParent and gives them to characters, so a
/// character that already has a bubble keeps using that same bubble.
/// </summary>
public class UIDialogueBubbleController : MonoBehaviour
{
    /// <summary>
    /// Number of bubbles created in Awake. With zero the pool starts empty, and bubbles are only
    /// created when _isAllowedToGrow is set.
    /// </summary>
    [SerializeField] private int                   _startSize;
    [SerializeField] private bool                  _isAllowedToGrow;
    [SerializeField] private Transform             _bubbleParent;
    [SerializeField] private GameObject            _bubblePrefab;
    [SerializeField] private RectTransform         _bubbleLimits;
    /// <summary>
    /// Static, so it is shared by every controller. While it is false, Show returns without doing
    /// anything.
    /// </summary>
    public static bool CanShow = true;
    
    private RectTransform              _centerRectTransform;
    private List<UIDialogueBubble>     _bubbleList;

    public void Awake()
    {
        Initialize();
    }

    private void Initialize()
    {
        _centerRectTransform = GetComponent<RectTransform>();
        CreateBubblePool();
    }

    private void CreateBubblePool()
    {
        _bubbleList = new List<UIDialogueBubble>();

        for (int i = 0; i < _startSize; i++)
        {
            AddNewBubble();
        }
    }

    private UIDialogueBubble AddNewBubble()
    {
        var newBubble = Instantiate(_bubblePrefab).GetComponent<UIDialogueBubble>();
        newBubble.bordersRectTransform = _bubbleLimits;
        newBubble.parentRectTransform = _centerRectTransform;
        newBubble.transform.SetParent(_bubbleParent);

        // SetParent keeps the world position, so the local position and scale are reset afterwards
        // to sit the bubble at the parent's origin.
        newBubble.transform.localPosition = Vector3.zero;
        newBubble.transform.localScale    = Vector3.one;

        newBubble.gameObject.SetActive(false);
        _bubbleList.Add(newBubble);

        return newBubble;
    }

    private UIDialogueBubble GetAttachedBubble(BaseCharacter character)
    {
        return _bubbleList.FirstOrDefault(x => x.AttachedCharacter == character);
    }

    private UIDialogueBubble GetNonAttachedBubble()
    {
        // A free bubble must have no attached character and an inactive GameObject, so a detached
        // bubble that is still active is skipped.
        UIDialogueBubble _bubble = _bubbleList.FirstOrDefault(x=> x.AttachedCharacter == null && !x.gameObject.activeSelf);
        // When no bubble is free and growth is off, this returns null, and Show then drops the
        // text.
        if (_isAllowedToGrow && _bubble == null)
        {
            return AddNewBubble();
        }

        return _bubble;
    }
    public void Show(BaseCharacter baseCharacterController, string text, int priority, BubblePlacement bubblePlacement)
    {
        // Nothing is shown while CanShow is false, or while dialogs are open and none of them is a
        // cutscene or character dialog.
        if(CheckOpenedDialogs() == false || !CanShow )return;
        UIDialogueBubble  _bubble = GetAttachedBubble(baseCharacterController);

        if (_bubble)
        {
            // A bubble already attached to this character is updated in place with false as the
            // last argument. A newly taken bubble gets true and is moved to last sibling so it
            // draws above the others.
            _bubble.Show(baseCharacterController, text, priority, bubblePlacement, false);
        }
        else
        {
            _bubble = GetNonAttachedBubble();
            if (_bubble == null) return;
            _bubble.Show(baseCharacterController, text, priority, bubblePlacement, true);
            _bubble.transform.SetAsLastSibling();
        }
    }

    /// <summary>
    /// Returns true if no dialog is open, or if any open dialog's nameId matches one of the two
    /// names. Otherwise it returns false.
    /// </summary>
    private bool CheckOpenedDialogs()
    {
        if (ManagerLocator.Get<IDialogManager>().HasOpenedDialogs() == true)
        {
            List<BaseDialog> dialogs = ManagerLocator.Get<IDialogManager>().GetDialogs().ToList();
            for (int i = 0; i < dialogs.Count; i++)
            {
                if (dialogs[i].nameId == "CutSceneDialog" ||
                    dialogs[i].nameId == "CharacterDialog")
                {
                    return true;
                }
            }

            return false;
        }

        return true;
    }
    
    
    
    
    public void HideAllBubbles(bool immediatly = true)
    {
        for (int i = 0; i < _bubbleList.Count; i++)
        {
            _bubbleList[i].Hide(immediatly);
        }
    }

    /// <summary>
    /// Hides with false, while HideAllBubbles defaults to true.
    /// </summary>
    public void HideBubble(BaseCharacter character)
    {
        UIDialogueBubble bubble = GetAttachedBubble(character);

        if (bubble != null)
        {
            bubble.Hide(false);
        }
    }

    /// <summary>
    /// Covers the whole pool, including unused bubbles.
    /// </summary>
    public void ToggleBubblesElementTransform(bool active)
    {
        for (int i = 0; i < _bubbleList.Count; i++)
        {
            _bubbleList[i].elementRectTransform.gameObject.SetActive(active);
        }
    }
}
