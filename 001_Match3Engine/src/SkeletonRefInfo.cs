/*
 * Serializable starting animation name and whether it loops.
 */
using System;

[Serializable]
public struct SkeletonRefInfo
{
    public string startingAnimation;
    public bool loop;
}
