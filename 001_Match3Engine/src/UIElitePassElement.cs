/*
 * Shows one icon by assigning the given sprite to its image.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIElitePassElement : MonoBehaviour
{
    [SerializeField] Image _iconImg;

    public void SetIcon(Sprite sp)
    {
        _iconImg.sprite = sp;
    }
}
