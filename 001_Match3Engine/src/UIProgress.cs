/*
 * Abstract base whose subclasses define how SetData displays progress values.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class UIProgress : MonoBehaviour
{
  public abstract void SetData (int maxValue, int needValue, int oldValue, bool needAnimation, bool isFull = false);
}
