/*
 * The tasks that the start runs for its asset bundles: for each bundle id, the task that loads it.
 */
using System.Collections.Generic;
using UnityEngine;

public class InitialBundlesTasksSettings : ScriptableObject
{
    public List<BundleTaskData> tasks = new List<BundleTaskData>();
}
