using UnityEngine;

[CreateAssetMenu(fileName = "RemoteNotificationSettings", menuName = "Scriptable Objects/RemoteNotificationSettings")]
public class RemoteNotificationSettings : ScriptableObject
{
    [Header("Android")]
    [SerializeField] private bool _isPushesConfigurableAndroid;
    [SerializeField] private bool _isPushesEnabledByDefaultAndroid;
    
    [Header("Ios")]
    [SerializeField] private bool _isPushesConfigurableIos;
    [SerializeField] private bool _isPushesEnabledByDefaultIos;
    
    public bool IsConfigurable()
    {
#if UNITY_IOS
        return _isPushesConfigurableIos;
#else
        return _isPushesConfigurableAndroid;
#endif
    }
    
    public bool IsEnabledByDefault()
    {
#if UNITY_IOS
        return _isPushesEnabledByDefaultIos;
#else
        return _isPushesEnabledByDefaultAndroid;
#endif
    }
}
