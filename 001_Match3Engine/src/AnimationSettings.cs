/*
 * Holds one float multiplier for each match-three board animation, covering falling, impulses,
 * explosions, fades, collect flights, spawns and bomb collapses. Each multiplier defaults to 1,
 * and the menu attribute lets the asset be created from Unity's Create menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AnimationSettings", menuName = "Scriptable Objects/Animation Settings")]
public class AnimationSettings : ScriptableObject
{
    [SerializeField]
    public float Coefficient_FallingSpeedChip = 1f;
    [SerializeField]
    public float Coefficient_AnimateImpulseSpeed = 1f;
    [SerializeField]
    public float Coefficient_AnimateImpulseLoopSpeed = 1f;
    [SerializeField]
    public float Coefficient_ExplodeSpeed = 1f;
    [SerializeField]
    public float Coefficient_FadeOutSpeed = 1f;
    [SerializeField]
    public float Coefficient_CollectChipFlySpeed = 1f;
    /// <summary>
    /// Unlike its neighbours, this multiplier applies to the end scale of a collected chip and not
    /// to a speed.
    /// </summary>
    [SerializeField]
    public float Coefficient_CollectChipEndScale = 1f;
    [SerializeField]
    public float Coefficient_CollectCoinFlySpeed = 1f;
    [SerializeField]
    public float Coefficient_SpeedChipConvertRoutineWell = 1f;
    [SerializeField]
    public float Coefficient_SpeedSpawnItemRoutine = 1f;
    [SerializeField]
    public float Coefficient_SpeedDropBoxChipFly = 1f;
    [SerializeField]
    public float Coefficient_SpentEnergyRoutineFlySpeed = 1f;
    [SerializeField]
    public float Coefficient_CollapseChipsToBombRoutineSpeed = 1f;
    [SerializeField]
    public float Coefficient_CollapsChipsToCubeBombSpeed = 1f;
}
