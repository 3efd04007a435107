/*
 * Base map-attached plantation icon. Attaching stores the plantation and targets its icon anchor
 * with a zero offset; subclasses report their status and handle clicks.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class UIPlantationIconBase : UIMapAttachedElement
{
    protected Plantation _parent;
    public Transform imageCenter;

    public abstract PlantElement.PlantPourStatus GetIconType();

    public virtual void AttachToBuilding(Plantation plant)
    {
        _parent = plant;
        SetTarget(plant.iconAnchor, default(Vector3));
    }

    public virtual void OnIconClick()
    {
    }
}
