/*
 * Analytics source of a product movement: an action plus trigger and trigger source ids.
 */
using UnityEngine;

public struct ProductMovementSource
{
    public ProductAction action;
    public string triggerId;
    public string triggerSourceId;
}
