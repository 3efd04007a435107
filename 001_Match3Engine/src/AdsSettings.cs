/*
 * Keys of the ad networks that the game starts by itself: the Supersonic application key.
 */
using UnityEngine;

public class AdsSettings : ScriptableObject
{
    public string SuperSonicAppKey;
}
