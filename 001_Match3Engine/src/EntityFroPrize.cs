/*
 * Serializable pair of a sprite and an integer level value.
 */
using UnityEngine;

[System.Serializable]
public class EntityFroPrize
{
    public Sprite CurrentImage;
    public int Level;
}
