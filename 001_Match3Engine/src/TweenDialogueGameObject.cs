/*
 * Animates a UI dialogue character with DOTween and hosts its image as an instantiated prefab
 * under imagePrefabRoot. Each action moves the anchored position between configured points:
 * hidden, default, active and passive. Active and passive actions also scale the character. Only
 * the move tween is remembered, and it is what IsActionPlaying reports. Starting a new action
 * first completes a move that is still running, so the next action starts from the previous
 * action's end position.
 */
using DG.Tweening;
using UnityEngine;

public class TweenDialogueGameObject : BaseDialogueGameObject
{
    public RectTransform imagePrefabRoot;
    
    public Vector2 hiddenPosition;
    public Vector2 defaultPosition;
    public Vector2 activeDialoguePosition;
    public Vector2 passiveDialoguePosition;

    public float showHideDuration;
    public float activePassiveDuration;

    public float passiveScale;

    private RectTransform _rectTransform;

    private Tween _lastTween;
    private GameObject _goCharacterImage;

    /// <summary>
    /// Other action types produce no tween, so IsActionPlaying reports false after them.
    /// </summary>
    public override void DoAction(DialogueObjectActionType actionType, string actionValue)
    {
        _lastTween = GetTweenAction(actionType);
    }

    /// <summary>
    /// Passing a null prefab only removes the current image. worldPositionStays false keeps the
    /// prefab's local position, rotation and scale relative to the new parent.
    /// </summary>
    public override void ChangeCharacterImage(DialogueGameObjectSpriteType spriteType, GameObject prefab)
    {
        if (_goCharacterImage != null)
        {
            Destroy(_goCharacterImage);
        }

        if (prefab == null) return;

        _goCharacterImage = Instantiate(prefab);
        
        if (_goCharacterImage != null)
        {
            _goCharacterImage.transform.SetParent(imagePrefabRoot, false);
            SetCharacterImageDirty();
        }
    }

    public override bool IsActionPlaying()
    {
        return _lastTween != null && _lastTween.IsPlaying();
    }

    /// <summary>
    /// Completing the running move snaps it to its target before the new tween reads
    /// anchoredPosition as its start value, so two tweens never drive the same property at once.
    /// The RectTransform is fetched again on every call.
    /// </summary>
    private Tweener GetTweenAction(DialogueObjectActionType actionType)
    {
        if (IsActionPlaying())
        {
            _lastTween.Complete();
        }
        
        _rectTransform = transform as RectTransform;

        switch (actionType)
        {
            // Show resets scale to one and snaps to hiddenPosition, so it always slides in from
            // the hidden point, e.g. hidden to default over showHideDuration.
            case DialogueObjectActionType.Show:
                _rectTransform.localScale = Vector3.one;
                _rectTransform.anchoredPosition = hiddenPosition;
                return MoveToPosition(defaultPosition, showHideDuration);
            case DialogueObjectActionType.Hide:
                return MoveToPosition(hiddenPosition, showHideDuration);
            // The scale tween runs alongside the move with the same duration but is not stored, so
            // only the move is tracked.
            case DialogueObjectActionType.MakeActive:
                Scale(1f, activePassiveDuration);
                return MoveToPosition(activeDialoguePosition, activePassiveDuration);
            case DialogueObjectActionType.MakePassive:
                Scale(passiveScale, activePassiveDuration);
                return MoveToPosition(passiveDialoguePosition, activePassiveDuration);
        }

        return null;
    }
    
    /// <summary>
    /// The getter and setter lambdas make DOTween read and write anchoredPosition on each frame of
    /// the tween.
    /// </summary>
    private Tweener MoveToPosition(Vector2 targetPosition, float tweenDuration)
    {
        return DOTween.To(() => 
            {
                return _rectTransform.anchoredPosition;
            }
            ,x => 
            {
                _rectTransform.anchoredPosition = x;
            }
            , targetPosition, tweenDuration);
    }

    private void Scale(float scaleValue, float tweenDuration)
    {
        _rectTransform.DOScale(new Vector3(scaleValue, scaleValue, 1), tweenDuration);
    }

    /// <summary>
    /// Turning the root off and on makes Unity run OnDisable and OnEnable on it and on the newly
    /// parented image.
    /// </summary>
    private void SetCharacterImageDirty()
    {
        imagePrefabRoot.gameObject.SetActive(false);
        imagePrefabRoot.gameObject.SetActive(true);
    }
}
