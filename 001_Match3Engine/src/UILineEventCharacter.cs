/*
 * Base line-event character: it sits on a line's character root with zero offset and unit scale.
 * Its Jump does nothing.
 */
using UnityEngine;

public class UILineEventCharacter : MonoBehaviour
{
    public virtual void AttachToPlatform(UILineProgress line)
    {
        transform.SetParent(line.CharacterRoot);
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
    }

    public virtual void Jump(UILineProgress from)
    {

    }
}
