/*
 * Load task that collects location assets and is assigned one part of a location.
 */
using UnityEngine;

public interface ILocationLoadTask
{
    void AddLocationAsset(BaseLocationAsset locationAsset);

    void SetLocationPart(LocationAssetsHolder.LocationPart part);
}
