/*
 * Holds a building's front and back objects and swaps between them to show or hide the interior
 * view.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildingContainer : MonoBehaviour
{    
    public string Name;

    public GameObject Front;

    public GameObject Back;

    public Transform IconAttachPoint;

    public List<Building> InteriorBuildings;

    public InteriorCondition ConditionsData;

    private void Awake()
    {
        if(Front.activeSelf)
        {
            Back.SetActive(false);
        }
    }

    public void SwitchInteriorView(bool status)
    {
        // True shows the back and hides the front; false does the reverse.
        Front.SetActive(!status);
        Back.SetActive(status);
    }
}
