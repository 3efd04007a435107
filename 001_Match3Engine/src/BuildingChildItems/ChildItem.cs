/*
 * Base for per-child animation items: it holds the target Transform plus the delay and duration
 * that place this child's slice on its owner's timeline.
 */
using System;
using UnityEngine;

namespace BuildingChildItems
{
  [Serializable]
  public abstract class ChildItem
  {
    public Transform child;
    public float delayDuration = 0;
    public float duration = 0.2f;

    public ChildItem()
    {
    }

    public ChildItem(Transform child)
    {
      this.child = child;
    }

    public void SetActive(bool state)
    {
      child.gameObject.SetActive(state);
    }
  }
}
