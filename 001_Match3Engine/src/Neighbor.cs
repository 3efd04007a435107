/*
 * Plain data record for a neighbor, including avatar and animation settings.
 */
using UnityEngine;

public class Neighbor
{
    public string NeighborName;
    public string FbId;
    public int Id;
    public bool isFBfriend;
    public string AvatarId;
    public float animationDelay;
    public bool isNew;
}
