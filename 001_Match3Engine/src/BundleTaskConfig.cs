/*
 * Which task loads a bundle at start: the plain initial load, or the load of the settings, audio or
 * match-3 sounds bundle with its post action. An entry without a task type makes no task.
 */
using System;

[Serializable]
public class BundleTaskConfig
{
    public enum TaskType
    {
        None,
        Initial,
        Settings,
        Audio,
        Match3Sounds
    }

    public TaskType type;

    public bool CanDoTask()
    {
        return type != TaskType.None;
    }

    public BaseBundleAssetTask GetTask(string bundleName)
    {
        switch (type)
        {
            case TaskType.Settings:
                return new LoadSettingsBundleTask(bundleName);
            case TaskType.Audio:
                return new LoadAudioBundleTask(bundleName);
            case TaskType.Match3Sounds:
                return new LoadMatch3SoundsBundleTask(bundleName);
            case TaskType.Initial:
                return new LoadInitialBundleTask(bundleName);
            default:
                return null;
        }
    }
}
