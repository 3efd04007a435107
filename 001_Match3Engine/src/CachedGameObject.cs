/*
 * Records a GameObject's starting local transform, sprite color and particle placement, so
 * animations can reset it or place effects relative to it. CreateCachedGameObject builds the
 * snapshot and returns null with a warning when given a null object.
 */
using System;
using UnityEngine;

[Serializable]
public class CachedGameObject : ISpecialTweenTarget {
    public GameObject gameObject;

    public Vector3 startPosition;
    public Vector3 startScale;
    public SpriteRenderer spriteRenderer;
    public Color startColor;
    public ParticleSystem particleSystem;
    public Vector3 localRotation;

    public ParticleInfo particleInfo;
    [HideInInspector]
    public bool haveParticles;
    [NonSerialized]
    public int index;

    public static CachedGameObject CreateCachedGameObject(GameObject go) {
        if (go == null) {
            Debug.LogWarning("CreateCachedGameObject have null input parameter");
            return null;
        }

        CachedGameObject cgo = new CachedGameObject();
        cgo.gameObject = go;
        cgo.startPosition = go.transform.localPosition;
        cgo.startScale = go.transform.localScale;
        cgo.localRotation = go.transform.localRotation.eulerAngles;

        cgo.spriteRenderer = go.GetComponent<SpriteRenderer>();
        if (cgo.spriteRenderer != null)
            cgo.startColor = cgo.spriteRenderer.color;

        // The true argument includes inactive children, and only the first particle system found
        // is recorded.
        cgo.particleSystem = go.GetComponentInChildren<ParticleSystem>(true);
        if (cgo.particleSystem != null)
        {
            Transform psTransform = cgo.particleSystem.transform;
            cgo.particleInfo = new ParticleInfo()
            {
                parentObj = psTransform.parent,
                pos = psTransform.localPosition,
                rot = psTransform.localEulerAngles,
                scale = psTransform.localScale
            };
            cgo.haveParticles = true;
            // The reference is cleared once its parent and local transform are copied, so callers
            // rely on particleInfo and haveParticles instead.
            cgo.particleSystem = null;
        }

        return cgo;
    }
}
