/*
 * Extends the tween-driven dialogue character with a colour fade. The speaking character is tinted
 * white, and the listening one is tinted toward a configured fade colour. The Image and
 * SkeletonGraphic components to tint are collected after a default-sprite image swap. Each later
 * action then tints those cached components in parallel with the base class's move and scale
 * tweens.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class SpriteDialogueGameObject : TweenDialogueGameObject
{
    [SerializeField] 
    private Color _fadeColor;
    [SerializeField] 
    private float _duration;

    private Image[] _images;
    private SkeletonGraphic[] _skeletonGraphics;

    /// <summary>
    /// The base call first replaces the child image and toggles its root back on, so the lookup
    /// below finds the new image's active components; a BackSprite swap leaves the cached arrays
    /// unchanged.
    /// </summary>
    public override void ChangeCharacterImage(DialogueGameObjectSpriteType spriteType, GameObject prefab)
    {
        base.ChangeCharacterImage(spriteType, prefab);

        if (spriteType == DialogueGameObjectSpriteType.DefaultSprite)
        {
            _images = GetComponentsInChildren<Image>();
            _skeletonGraphics = GetComponentsInChildren<SkeletonGraphic>();
        }
    }
    
    /// <summary>
    /// Each colour tween lasts _duration and starts together with the base movement; Hide changes
    /// no colour, so a hidden character keeps its last tint.
    /// </summary>
    public override void DoAction(DialogueObjectActionType actionType, string actionValue)
    {
        base.DoAction(actionType, actionValue);

        if (actionType == DialogueObjectActionType.MakeActive || actionType == DialogueObjectActionType.Show)
        {
            for (var i = 0; i < _images.Length; i++)
            {
                _images[i].DOColor(Color.white, _duration);
            }

            for (var i = 0; i < _skeletonGraphics.Length; i++)
            {
                _skeletonGraphics[i].DOColor(Color.white, _duration);
            }
        }
        else if(actionType == DialogueObjectActionType.MakePassive)
        {
            for (var i = 0; i < _images.Length; i++)
            {
                _images[i].DOColor(_fadeColor, _duration);
            }

            for (var i = 0; i < _skeletonGraphics.Length; i++)
            {
                _skeletonGraphics[i].DOColor(_fadeColor, _duration);
            }
        }
    }
}
