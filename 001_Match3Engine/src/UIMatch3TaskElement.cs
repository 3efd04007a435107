/*
 * Unity component exposing an image and two text fields that display one task entry.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UIMatch3TaskElement : MonoBehaviour
{
  public Image TaskImage;
  public TMP_Text TaskTitle;
  public TMP_Text TaskCounter;
  public void SetTask (string imageName, string title)
  {
  }
}
