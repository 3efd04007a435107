/*
 * The tutorial's rectangular hole: each frame it hands the screen rectangle of rectangleRect (the
 * element that the tutorial points at) to the dimming image's material, as FUECircleMask does for a
 * circle.
 */
using UnityEngine;
using UnityEngine.UI;

public class FUERectangleMask : MonoBehaviour
{
    public Image targetImage;
    public RectTransform rectangleRect;

    private Canvas _cachedCanvas;

    private void Start()
    {
        _cachedCanvas = UIMainController.Instance.GetComponent<Canvas>();
    }

    private void Update()
    {
        var screenPoint = RectTransformUtility.WorldToScreenPoint(_cachedCanvas.worldCamera, rectangleRect.position);
        targetImage.material.SetFloat("_RectCenterX", screenPoint.x);
        targetImage.material.SetFloat("_RectCenterY", screenPoint.y);
        targetImage.material.SetFloat("_RectWidth", rectangleRect.rect.width * _cachedCanvas.scaleFactor);
        targetImage.material.SetFloat("_RectHeight", rectangleRect.rect.height * _cachedCanvas.scaleFactor);
    }
}
