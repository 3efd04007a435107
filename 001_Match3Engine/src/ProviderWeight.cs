/*
 * Serializable pair of an ad location and its integer weight.
 */
using UnityEngine;

[System.Serializable]
public struct ProviderWeight
{
    public AdLocation location;
    public int weight;
}
