/*
 * Assigns the configured material as the shared material of this object's MeshRenderer; when no
 * material is set, the renderer keeps its current one.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LanvaVex
{
    [RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
    public class SpriteCombiner : MonoBehaviour
    {
        public Mesh CombinedMesh;
        public Material material;
        public List<SpriteRenderer> spriteRenderers;

        private MeshRenderer meshRenderer;

        public void SetMaterial()
        {
            meshRenderer = gameObject.GetComponent<MeshRenderer>();

            if (material)
            {
                // sharedMaterial changes the material reference used by the renderer without
                // creating a per-renderer material instance.
                meshRenderer.sharedMaterial = material;
            }
        }
    }
}
