/*
 * Scales and shifts a RectTransform by the screen's height-to-width ratio. UpdateScale can also
 * run from the context menu. It sets the scale, stores it in _scale and moves the rect vertically.
 * Update then reapplies _scale every frame on all three axes, replacing the z of 1 that
 * UpdateScale set.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class SpineRectScaler : MonoBehaviour
{
    private RectTransform _rect;

    [SerializeField]
    [Range(0, 20)]
    private float _scale = 1f;
    [SerializeField]
    private float _scaleOffset = 0.15f;
    [SerializeField]
    private float _placeOffset = 20f;

    private Vector2 minResol = new Vector2(1200, 900);
    private Vector2 maxResol = new Vector2(2960, 1440);

    private void Awake()
    {
        _rect = GetComponent<RectTransform>();
    }

    [ContextMenu("Update")]
    public void UpdateScale()
    {
        var scale = (float)Screen.height / (float)Screen.width;
        _rect.localScale = new Vector3(scale + _scaleOffset, scale + _scaleOffset, 1);
        _scale = scale + _scaleOffset;

        float min = minResol.y / minResol.x + _scaleOffset;
        float max = maxResol.y / maxResol.x + _scaleOffset;
        // With the default resolutions, min is 0.75 + 0.15 = 0.9 and max is about 0.486 + 0.15 =
        // 0.636, so middle is about 0.132 and middlecutscene about 0.768.
        float middle = (min - max) / 2f;

        var mult = _placeOffset / middle;
        var middlecutscene = min - middle;
        var direct = (scale + _scaleOffset - middlecutscene) * mult;
        // This adds to the current position, so each call shifts the rect again instead of setting
        // a fixed offset.
        _rect.localPosition += new Vector3(0, direct, 0);
    }

    private void Update()
    {
        _rect.localScale = new Vector3(_scale, _scale, _scale);
    }
}
