/*
 * Scales a rect by the screen's height-to-width ratio plus an offset, then shifts it vertically by
 * an amount interpolated between two reference aspect ratios.
 */
using UnityEngine;

public class ExtraRewardScaler : MonoBehaviour
{
    [SerializeField] private RectTransform rect;
    [SerializeField] private float _scaleOffset = 0.15f;
    [SerializeField] private float _placeOffset = 20;
    private Vector2 minResol = new Vector2(1200, 900);
    private Vector2 maxResol = new Vector2(2960, 1440);
    private Vector3? _basePosition;

    [ContextMenu("Update")]
    public void UpdateScale()
    {
        float resolOffset = 0;

        resolOffset = (float) Screen.height / Screen.width;

        rect.localScale = new Vector3(resolOffset + _scaleOffset, resolOffset + _scaleOffset, 1);

        var minAspekCoof = minResol.y/minResol.x + _scaleOffset; 
        var maxAspekCoof = maxResol.y/maxResol.x + _scaleOffset;
        var delta = minAspekCoof - maxAspekCoof;

        var deltaPerHeight = delta/2;
        var deltaRatio = _placeOffset / deltaPerHeight;

        var offsetRatio = minAspekCoof - deltaPerHeight;
        // With the defaults, the coefficients are 0.9 for 1200x900 and about 0.636 for 2960x1440,
        // and offsetRatio is their midpoint, about 0.768. deltaRatio is about 151.8, so a 1200x900
        // screen moves the rect up 20 units, a 2960x1440 screen moves it down 20, and ratios in
        // between move it linearly.
        var resultMultiplier = (resolOffset + _scaleOffset - offsetRatio) * deltaRatio;

        // The base position is captured on the first call, so repeated updates don't add up.
        if (_basePosition == null) _basePosition = rect.localPosition;
        rect.localPosition = _basePosition.Value + new Vector3(0,resultMultiplier,0);
    }
}
