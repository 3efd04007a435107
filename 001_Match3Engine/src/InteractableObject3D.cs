/*
 * 3D interactable that turns its required collider into a trigger on Awake and switches pointer
 * interaction on or off by enabling or disabling that collider.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class InteractableObject3D : BaseInteractableGameobject
{
    private Collider _cachedCollider;

    // Use this for initialization
    protected void Awake()
    {
        _cachedCollider = GetComponent<Collider>();        
        _cachedCollider.isTrigger = true;
    }

    public override void EnableInteract()
    {
        // Unity's null check skips the change if Awake has not cached a collider or if the
        // collider was destroyed.
        if (_cachedCollider)
        {
            _cachedCollider.enabled = true;
        }
    }

    public override void DisableInteract()
    {
        if (_cachedCollider)
        {
            _cachedCollider.enabled = false;
        }
    }

}
