/*
 * Base skin switch: SetSkin and ForceSetSkin both activate or deactivate the object, inverted when
 * revert is set, and then call OnComplete, which subclasses override to finish their own
 * transitions.
 */
using UnityEngine;

public class BuildingSkinComponent : MonoBehaviour
{
    public bool revert;

    public virtual void ForceSetSkin(bool value)
    {
        if (revert)
        {
            value = !value;
        }
        gameObject.SetActive(value);
        OnComplete();
    }

    public virtual void SetSkin(bool value)
    {
        if (revert)
        {
            value = !value;
        }
        gameObject.SetActive(value);
        OnComplete();
    }

    public virtual void OnComplete()
    {
    }
}
