/*
 * Color tween that writes each tweened color to every SpriteRenderer under the object, including
 * inactive ones, not just to the cached renderer. The tween's getter reads cgo.spriteRenderer, so
 * that renderer's color is the shared starting color.
 */
using DG.Tweening;
using UnityEngine;
public class MultipleTweenColorScriptableAnimation: TweenColorScriptableAnimation
{
    protected override Tween CreateTween(CachedGameObject cgo, float durationMultiplier = 1)
    {
        // The renderers are collected once, when the tween is built, so children added later are
        // not recolored.
        SpriteRenderer[] spriteRenderers = cgo.gameObject.GetComponentsInChildren<SpriteRenderer>(true);

        // A To tween heads for _color, and any other type heads back to cgo.startColor.
        if (_movementType == MovementType.To)
        {
            return DOTween.To(() => cgo.spriteRenderer.color, (y) => {
                for (int i = 0; i < spriteRenderers.Length; i++)
                {
                    spriteRenderers[i].color = y;
                }
            }, _color, _duration * durationMultiplier);
        }
        else
        {
            return DOTween.To(() => cgo.spriteRenderer.color, (y) => {
                for (int i = 0; i < spriteRenderers.Length; i++)
                {
                    spriteRenderers[i].color = y;
                }
            }, cgo.startColor, _duration * durationMultiplier);
        }
    }


   /// <summary>
   /// Puts every child at the color its tween starts from: startColor for To, and _color otherwise.
   /// </summary>
   public override void Reset(CachedGameObject cgo) {

        SpriteRenderer[] spriteRenderers = cgo.gameObject.GetComponentsInChildren<SpriteRenderer>(true);
        for (int i=0; i < spriteRenderers.Length; i++)
        {
            if (_movementType == MovementType.To) {
                spriteRenderers[i].color =cgo.startColor;
            }
            else
            {

                // This only logs; the loop still assigns the color to each child.
                if (cgo.spriteRenderer == null){
                    Debug.LogError("ERROR " + cgo.gameObject.name, cgo.gameObject);
                }
                spriteRenderers[i].color = _color;
            }
        }
    }
}
