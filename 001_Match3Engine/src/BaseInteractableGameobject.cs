/*
 * Turns Unity pointer events into click and long-press callbacks for subclasses. OnPointerDown
 * records the time and, when handlePressEvent is set, starts a coroutine that calls OnPress every
 * frame with the elapsed press time. That coroutine ends when maxPressDuration runs out or when
 * OnPointerUp stops it, and either way OnBreakPress is raised once. OnPointerClick calls OnClick
 * only for clicks that are not drags and that come sooner than maxClickDuration after the last
 * recorded pointer down. When more than one touch is active, pointer down and press ticks are
 * ignored.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class BaseInteractableGameobject : MonoBehaviour, IPointerEventsHandler
{
    public bool handlePressEvent = false;

    public float maxClickDuration = 0.5f;
    public float maxPressDuration = 2f;

    private float _lastPointerDownTime;
    private float _pressStartTime;

    private PointerEventData _pressPointerData;
    private IEnumerator _pressCoroutine;

    public virtual void OnClick(PointerEventData eventData) {}

    public virtual void OnPress(PointerEventData eventData, float pressDuration) {}

    public virtual void OnBreakPress(PointerEventData eventData) { }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!eventData.dragging)
        {
            // The time is measured from the last pointer down that was recorded. A down ignored
            // for multi-touch leaves an older time, so with a down at 1.0 and a click at 3.0 the
            // duration is 2.0, which exceeds 0.5 and gives no OnClick.
            var clickDuration = Time.time - _lastPointerDownTime;

            if (clickDuration < maxClickDuration)
            {
                OnClick(eventData);
            }
        }
    }

    public void OnBeginDrag(PointerEventData eventData) { }

    public void OnDrag(PointerEventData eventData) { }

    public void OnEndDrag(PointerEventData eventData) { }

    public void OnPointerDown(PointerEventData eventData)
    {
        if(IsMultiTouch())
        {
            return;
        }

        _lastPointerDownTime = Time.time;

        if (handlePressEvent)
        {
            StartPress(eventData);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (handlePressEvent)
        {
            BreakPress();
        }
    }

    public void OnPointerEnter(PointerEventData eventData) { }

    public void OnPointerExit(PointerEventData eventData) { }

    public void OnPointerPress(PointerEventData eventData)
    {
        if (IsMultiTouch())
        {
            return;
        }

        var pressDuration = Time.time - _pressStartTime;
        OnPress(eventData, pressDuration);
    }

	public abstract void  EnableInteract();
	public abstract void  DisableInteract();

    private void StartPress(PointerEventData eventData)
    {
        _pressPointerData = eventData;
        _pressStartTime = Time.time;
        _pressCoroutine = OnPress();

        StartCoroutine(_pressCoroutine);
    }

    protected void BreakPress()
    {
        // With no running press this does nothing, so a pointer up after the coroutine has ended
        // on its own does not raise OnBreakPress a second time.
        if (_pressCoroutine != null)
        {
            StopCoroutine(_pressCoroutine);
            _pressCoroutine = null;
            OnBreakPress(_pressPointerData);
        }
    }

    IEnumerator OnPress()
    {
        // For a press started at 10.0 with maxPressDuration 2, a tick fires each frame until the
        // time reaches 12.0, then one last tick reports a duration of at least 2.
        while (Time.time < _pressStartTime + maxPressDuration)
        {
            yield return null;
            OnPointerPress(_pressPointerData);
        }

        OnPointerPress(_pressPointerData);
        // The handle is cleared before OnBreakPress so that a later BreakPress from pointer up
        // finds nothing to stop or report.
        _pressCoroutine = null;
        OnBreakPress(_pressPointerData);
    }

    private bool IsMultiTouch()
    {
        return Input.touchCount > 1;
    }
}
