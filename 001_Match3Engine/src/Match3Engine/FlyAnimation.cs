/*
 * Abstract component base whose subclasses implement FlyTo towards a position, returning a float
 * and taking an optional end callback.
 */
using System;
using UnityEngine;

namespace Match3Engine
{
  public abstract class FlyAnimation : MonoBehaviour
  {
    public abstract float FlyTo(Vector3 pos, Action endCallback = null);
  }
}
