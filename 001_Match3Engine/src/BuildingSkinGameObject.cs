/*
 * Activates the object that matches a building's state, deactivates the other two, and skips any
 * unassigned object.
 */
using UnityEngine;

public class BuildingSkinGameObject : MonoBehaviour
{
    public GameObject goBuildingState;

    public GameObject goWaitingForButtonState;

    public GameObject goBuildState;

    public void UpdateByState(Building.State buildingState)
    {
        // Each branch deactivates the other two objects before activating the chosen one.
        switch (buildingState)
        {
            case Building.State.Building:
                SetActiveSafely(goWaitingForButtonState, false);
                SetActiveSafely(goBuildState, false);
                SetActiveSafely(goBuildingState, true);
                break;
            case Building.State.WaitingForButton:
                SetActiveSafely(goBuildingState, false);
                SetActiveSafely(goBuildState, false);
                SetActiveSafely(goWaitingForButtonState, true);
                break;
            // Any state other than Building or WaitingForButton shows the build object.
            default:
            {
                SetActiveSafely(goBuildingState, false);
                SetActiveSafely(goWaitingForButtonState, false);
                SetActiveSafely(goBuildState, true);
                break;
            }
        }
    }

    /// <summary>
    /// Null references are ignored, so a skin can leave any of the three objects unassigned.
    /// </summary>
    private void SetActiveSafely(GameObject go, bool value)
    {
        if (go != null) go.SetActive(value);
    }
}
