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
        return _isPushesConfigurableAndroid;
    }
    
    public bool IsEnabledByDefault()
    {
        return _isPushesEnabledByDefaultAndroid;
    }
}
