/*
 * Asset that lists the schedulable first-use flow assets, filled in the editor.
 */
using Assets.Scripts.Cutscene;
using UnityEngine;

[CreateAssetMenu(fileName = "SchedulableFueSettings", menuName = "Scriptable Objects/Fue/SchedulableFueSettings")]
public class SchedulableFueSettings : ScriptableObject
{
    [SerializeField]
    public SchedulableFueSc[] fues;
}
