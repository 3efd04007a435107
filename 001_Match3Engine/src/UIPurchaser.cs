/*
 * Keeps a UI element on a target transform. Purchase runs in Start and in every LateUpdate,
 * copying the target's world position and then clamping the anchored y between _minValue and
 * _maxValue.
 */
using UnityEngine;

public class UIPurchaser : MonoBehaviour
{
    [SerializeField]
    protected Transform _target;
    [SerializeField]
    protected float _minValue;
    [SerializeField]
    protected float _maxValue;
    
    void Start()
    {
        Purchase();
    }

    void LateUpdate()
    {
        Purchase();
    }

    protected virtual void Purchase()
    {
        transform.position = _target.position;
        ClampPos();
    }

    protected void ClampPos()
    {
        // The element needs a RectTransform here, or the as-cast yields null.
        var pos = (transform as RectTransform).anchoredPosition;
        pos.y = Mathf.Clamp(pos.y, _minValue, _maxValue);
        (transform as RectTransform).anchoredPosition = pos;
    }
}
