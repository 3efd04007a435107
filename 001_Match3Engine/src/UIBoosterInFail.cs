/*
 * Only exposes a text label and an image as public references.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIBoosterInFail : MonoBehaviour
{
    public TextMeshProUGUI Label;
    public Image Image;
}
