/*
 * Positions and draws one photo fragment from the wrapped Origin data.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class UIPhotoFragment : UIObject<PhotoFragment>
{
  public Image fragmentImage;

  public void UpdateFragment ()
  {
    RectTransform tr = transform as RectTransform;
    tr.anchoredPosition = new Vector2 (Origin.PointX, Origin.PointY);

    fragmentImage.sprite = Origin.Sprite;
    // Sizes the image to the sprite's own pixel dimensions.
    fragmentImage.SetNativeSize ();
  }
}
