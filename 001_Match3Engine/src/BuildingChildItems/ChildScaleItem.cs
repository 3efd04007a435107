/*
 * Grows or shrinks one child's local scale from startScale toward endScale in per-step increments
 * while the owner's timeline time falls inside this item's window.
 */
using System;
using UnityEngine;

namespace BuildingChildItems 
{
  [Serializable]
  public class ChildScaleItem : ChildItem
  {
    public Vector3 startScale;
    public Vector3 endScale;
    public float maxScaleDelta = 0.15f;

    public ChildScaleItem(Transform child) : base(child)
    {
    }

    public void Scale(float time, float deltaTime, bool activateChild = true)
    {
      var start = delayDuration;
      var end = duration + delayDuration + deltaTime;

      if (start <= time && time <= end)
      {
        SetActive(activateChild);
        var frameDelta = (endScale - startScale) * deltaTime / duration;
        // When the next step would land within maxScaleDelta of endScale, the step becomes the
        // exact remainder, so the scale finishes exactly on endScale.
        if (Vector3.Distance(child.localScale + frameDelta, endScale) <= maxScaleDelta)
        {
          frameDelta = endScale - child.localScale;
        }

        child.localScale += frameDelta;
      }
    }

    public void SetStartScale()
    {
      child.localScale = startScale;
    }

    public void SetEndScale()
    {
      child.localScale = endScale;
    }
  }
}
