/*
 * Save resolution state: resolved, or resolving in general, on a mismatch, or when internet
 * becomes available.
 */
using UnityEngine;

public enum ResolveStatus
{
    Resolved,
    ResolvingSaves,
    ResolvingSavesOnMismatch,
    ResolvingSavesOnInternetBecameAvailable
}
