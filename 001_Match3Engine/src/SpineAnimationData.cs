/*
 * Names of a start and an idle Spine animation, chosen from the skeleton in the Inspector.
 */
using Spine.Unity;
using UnityEngine;

[System.Serializable]
public struct SpineAnimationData
{
    [SerializeField]
    [SpineAnimation]
    public string StartAnimName;
    [SerializeField]
    [SpineAnimation]
    public string IdleAnimName;
}
