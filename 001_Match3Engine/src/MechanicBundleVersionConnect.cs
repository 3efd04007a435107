/*
 * Serializable per-mechanic bundle versions for the dev, stage and prod environments.
 */
using UnityEngine;

[System.Serializable]
public struct MechanicBundleVersionConnect
{
    public string mechanicName;
    public int bundleVersionDev;
    public int bundleVersionStage;
    public int bundleVersionProd;
}
