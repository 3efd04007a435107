/*
 * Moves one child's local position from startPosition toward endPosition in per-step increments
 * while the owner's timeline time is inside this item's window, and places the child at
 * endPosition when it gets close or the window has passed.
 */
using System;
using UnityEngine;

namespace BuildingChildItems
{
  [Serializable]
  public class ChildMoveItem : ChildItem
  {
    [HideInInspector]
    public Vector3 startPosition;
    public Vector3 endPosition;
    [HideInInspector]
    public MovementType movementType;
    public float maxDistanceDelta = 0.015f;

    public ChildMoveItem(Transform child) : base(child)
    {
    }

    public void Move(float time, float deltaTime, bool activateChild = true)
    {
      var start = delayDuration;
      var end = duration + delayDuration + deltaTime;

      if (start <= time && time <= end)
      {
        SetActive(activateChild);
        // Each step is the full travel scaled by this step's share of duration; for example,
        // travel (1,0,0) with duration 0.2 and deltaTime 0.05 gives a step of (0.25,0,0).
        var frameDelta = (endPosition - startPosition) * deltaTime / duration;
        if (Vector3.Distance(child.localPosition + frameDelta, endPosition) <= maxDistanceDelta)
        {
          frameDelta = endPosition - child.localPosition;
          frameDelta = Vector3.zero;
          SetEndPosition();
        }

        child.Translate(frameDelta);
      }

      // Once the window has passed, the child is placed at endPosition however far the earlier
      // steps got.
      if (time > end)
      {
        SetEndPosition();
      }
    }

    public void SetStartPosition()
    {
      child.localPosition = startPosition;
    }

    public void SetEndPosition()
    {
      child.localPosition = endPosition;
    }
  }
}
