using Assets.Scripts.Actions;
using Assets.Scripts.Actions.Conditions;
using Assets.Scripts.Utils;
using UnityEngine;

public class MultiConditionsStarterPart : StarterPart
{
}
