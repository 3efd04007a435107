/*
 * Shows a sprite for a color id taken from a randomly picked sprite group; ids above 5 leave the
 * current sprite unchanged.
 */
using Match3Engine.Core;
using UnityEngine;

public class CornPainter : MonoBehaviour, IPainter
{
    public SpriteCollection spriteCollection;
    public SpriteRenderer renderer;
    public int groupsCount = 3;

    public void SetColor(int colorId)
    {
        if (colorId <= 5)
        {
            int sg = UnityEngine.Random.Range(0, groupsCount);
            var sprites = spriteCollection.GetSpriteGroup(sg).sprites;
            renderer.sprite = sprites[colorId];
        }
    }
}
