/*
 * Declares an abstract base whose Update and Apply hooks do nothing unless a subclass overrides
 * them.
 */
using UI;
using CielaSpike;
using Match3Engine;
using Facebook.Unity;
using Assets.Scripts.Analytics;
using Assets.Scripts.Core;
using UnityEngine;
using UnityEngine.UI;

public abstract class BaseData
{
    public virtual void Update() { }
    public virtual void Apply() { }
}
