/*
 * Base for window components whose subclasses apply a visual style in ApplyStyle.
 */
using UnityEngine;

public abstract class UIBaseWindowStyle : MonoBehaviour
{
    public abstract void ApplyStyle();
}
