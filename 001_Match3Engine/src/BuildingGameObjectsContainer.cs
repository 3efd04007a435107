/*
 * Exposes an array of building objects for other components to read.
 */
using UnityEngine;

public class BuildingGameObjectsContainer : MonoBehaviour
{
    public BuildingGameObject[] list;
}
