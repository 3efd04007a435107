/*
 * Declares a starter part that adds nothing to StarterPart.
 */
using Assets.Scripts.Actions;
using UnityEngine;

public class MultiConditionsStarterPart : StarterPart
{
}
