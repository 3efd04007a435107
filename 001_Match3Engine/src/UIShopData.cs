/*
 * The shop's art settings asset, loaded from the settings bundle. Written only as far as its
 * callers in the build use it so far.
 */
using UnityEngine;

public class UIShopData : ScriptableObject
{
}
