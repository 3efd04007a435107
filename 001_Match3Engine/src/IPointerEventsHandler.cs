/*
 * Bundles every Unity EventSystems pointer and drag handler interface into one and adds an
 * OnPointerPress callback.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public interface IPointerEventsHandler : IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler,
    IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    void OnPointerPress(PointerEventData eventData);
}
