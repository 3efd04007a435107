/*
 * Raises a UnityEvent when a UI drag moves left or down past a pixel threshold from its starting
 * point.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

[RequireComponent(typeof(UnityEngine.UI.Image))]
public class UIDragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    [Tooltip("In pixel")]
    public Vector3 dragChecker;

    public UnityEvent OnDraggedEvent;

    private Vector2 _dragStartPos;

    public void OnBeginDrag(PointerEventData eventData)
    {
        _dragStartPos = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Start minus current is positive only for leftward or downward motion; e.g. start x 300
        // and threshold 50 fire once x drops below 250.
        if (_dragStartPos.x - eventData.position.x> dragChecker.x)
            OnDragged();

        if (_dragStartPos.y - eventData.position.y > dragChecker.y)
            OnDragged();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        _dragStartPos = Vector3.zero;
    }

    void OnDragged()
    {
        OnDraggedEvent.Invoke();
        // A zero start makes later differences non-positive for on-screen positions, so each drag
        // fires once.
        _dragStartPos = Vector3.zero;
    }
}
