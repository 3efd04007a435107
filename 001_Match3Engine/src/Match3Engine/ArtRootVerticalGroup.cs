/*
 * The art of a board element: its sprite renderers, one above the other in drawing order. The
 * first renderer shows the element's current sprite; the whole group moves to another sorting
 * layer or order (a chip lifted over the board while it flies); SwitchRenders shows one renderer
 * of the group only (an item's art by the hits it has taken).
 */
using UnityEngine;

namespace Match3Engine
{
    public class ArtRootVerticalGroup : MonoBehaviour
    {
        public Renderer[] GetRenders()
        {
            return GetComponentsInChildren<Renderer>(true);
        }

        public void SetFirstRenderer(Sprite sprite)
        {
            SpriteRenderer first = GetComponentInChildren<SpriteRenderer>(true);
            if (first != null)
            {
                first.sprite = sprite;
            }
        }

        public void SetLayer(string layerName)
        {
            foreach (Renderer render in GetRenders())
            {
                render.sortingLayerName = layerName;
            }
        }

        /// <summary>
        /// The drawing order of the group's lowest renderer.
        /// </summary>
        public int GetOrderLayer()
        {
            Renderer[] renders = GetRenders();
            return renders.Length > 0 ? renders[0].sortingOrder : 0;
        }

        /// <summary>
        /// Moves the group to start at that drawing order, keeping its renderers one above another.
        /// </summary>
        public void SetOrderLayer(int order)
        {
            Renderer[] renders = GetRenders();
            for (int i = 0; i < renders.Length; i++)
            {
                renders[i].sortingOrder = order + i;
            }
        }

        public void SwitchRenders(int index)
        {
            Renderer[] renders = GetRenders();
            for (int i = 0; i < renders.Length; i++)
            {
                renders[i].enabled = i == index;
            }
        }
    }
}
