/*
 * Fades one child's sprite from startColor to endColor along a timeline whose time the owning
 * component supplies at each step; the Set methods jump straight to either end color.
 */
using System;
using UnityEngine;

namespace BuildingChildItems
{
  [Serializable]
  public class ChildHideItem : ChildItem
  {
    public SpriteRenderer renderer;
    public Color startColor;
    public Color endColor;

    public ChildHideItem(Transform child) : base(child)
    {
    }

    public void ChangeColor(float time, float deltaTime, bool activateChild = true)
    {
      var start = delayDuration;
      // The window ends one step past duration plus delay, and InverseLerp clamps its result, so
      // once time passes the window the color stays at endColor.
      var end = duration + delayDuration + deltaTime;

      if (start <= time)
      {
        SetActive(activateChild);
        renderer.color = Color.Lerp(startColor, endColor, Mathf.InverseLerp(start, end, time));
      }
    }

    public void SetStartColor()
    {
      renderer.color = startColor;
    }

    public void SetEndColor()
    {
      renderer.color = endColor;
    }
  }
}
