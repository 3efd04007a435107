/*
 * Event arguments carrying one animal collection element as the pet payload.
 */
using UnityEngine;

public class UIEventsPetArgs : UIEventsArgs
{
    public AnimalCollectionElement petAnimal;
}
