/*
 * Asset with two inspector flags that switch off the journal's friends tab and shop tab. The
 * methods return the inverse of each flag, so both tabs are enabled unless a flag is set.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "JournalSettings", menuName = "Scriptable Objects/Journal Settings")]
public class JournalSettings : ScriptableObject
{
    [SerializeField]
    private bool _disableFriendsTab;

    [SerializeField]
    private bool _disableShoptTab;
    
    public bool IsFriendsTabEnabled()
	{
        return !_disableFriendsTab;
    }

    public bool IsShopTabEnabled()
	{
        return !_disableShoptTab;
    }
}
