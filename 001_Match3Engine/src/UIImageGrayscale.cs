/*
 * Switches the sibling Image between the UIGrayscale material and no material.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class UIImageGrayscale : MonoBehaviour
{

    public void EnableGrayscale(bool enable)
    {
        Image image = GetComponent<Image>();
        // Null returns the Image to its default material.
        image.material = enable ? ResourceManager.GetResource<Material>("UIGrayscale", string.Empty) : null;
        return;
    }
}
