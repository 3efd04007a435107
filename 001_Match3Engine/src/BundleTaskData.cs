/*
 * One entry of the start's bundle tasks: a bundle id and the task that loads that bundle.
 */
using System;
using UnityEngine;

[Serializable]
public class BundleTaskData
{
    [SerializeField]
    private string _bundleId;

    public BundleTaskConfig taskData;

    public string GetBundleId()
    {
        return _bundleId;
    }
}
