/*
 * Each frame, writes circleRect's screen-space center and radius into targetImage's material as
 * three floats.
 */
using UnityEngine;
using UnityEngine.UI;

public class FUECircleMask : MonoBehaviour
{
    public Image targetImage;
    public RectTransform circleRect;
    
    private Canvas _cachedCanvas;

    private void Start()
    {
        // Start must run before Update reads this canvas.
        _cachedCanvas = UIMainController.Instance.GetComponent<Canvas>();
    }

    private void Update()
    {
        var screenPoint = RectTransformUtility.WorldToScreenPoint(_cachedCanvas.worldCamera, circleRect.position);
        var circleCenterX = screenPoint.x;
        var circleCenterY = screenPoint.y;
        // Half the width scaled to pixels: width 200 at scaleFactor 1.5 gives radius 150.
        var circleRadius = circleRect.rect.width * _cachedCanvas.scaleFactor * 0.5f;
        targetImage.material.SetFloat("_CircleCenterX", circleCenterX);
        targetImage.material.SetFloat("_CircleCenterY", circleCenterY);
        targetImage.material.SetFloat("_CircleRadius", circleRadius);
    }
}
