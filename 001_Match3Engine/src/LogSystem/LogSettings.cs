/*
 * Asset holding which LogType values are supported, an enable switch and a sessions count limited
 * to 1 to 5 in the inspector.
 */
namespace LogSystem
{
    using UnityEngine;

    public class EnumFlagsAttribute : PropertyAttribute
    {
        public EnumFlagsAttribute() { }
    }

    [CreateAssetMenu(menuName = "LogSystem/LogSettings", order = -1000)]
    public class LogSettings : ScriptableObject
    {
        [EnumFlags]
        public LogType supportLogTypes;
        public bool enable = true;
        [Range(1,5)]
        public int sessionsCount = 1;
    }
}
