/*
 * Context-menu tool that adds a UI Image, copying sprite and colour, for every SpriteRenderer
 * under this object, inactive ones included. It can also remove the renderers.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteRendererToUIImage : MonoBehaviour
{
    [SerializeField] private bool deleteRenderer;
    
    [ContextMenu("SpriteRenderersToUIImages")]
    void SpriteRenderersToUIImages()
    {
        var spriteRenderers = GetComponentsInChildren<SpriteRenderer>(true);
     
        foreach (var spriteRenderer in spriteRenderers)
        {
           var img = spriteRenderer.gameObject.AddComponent<Image>();
           img.sprite = spriteRenderer.sprite;
           img.color = spriteRenderer.color;
           if (deleteRenderer)
           {
               // Uses Destroy in play mode and DestroyImmediate outside it.
               if (Application.isPlaying) Destroy(spriteRenderer); else DestroyImmediate(spriteRenderer);
           }
        }
    }
}
