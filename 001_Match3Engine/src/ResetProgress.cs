/*
 * UI handlers that clear local progress files or set the server's cheat flag.
 */
using System.IO;
using Assets.Scripts.Server;
using UnityEngine;
using UnityEngine.UI;

public class ResetProgress : MonoBehaviour
{
    public Text UUID;
    public Toggle EnableLogs;

    private void Start()
    {
    }

    /// <summary>
    /// When a Server exists, it is told to ignore server saves and the friends platform is logged
    /// out; data.json and settings.xml are then deleted from the persistent data folder, and other
    /// files stay.
    /// </summary>
    public void ResetPr()
    {
        if (MonoSingleton<Server>.HasInstance)
        {
            MonoSingleton<Server>.Instance.IgnoreServerSave = true;
            MonoSingleton<SocialController>.Instance.FriendsPlatform.FacebookLogout();
        }
        var curDir = new DirectoryInfo(Application.persistentDataPath);
        foreach (var file in curDir.GetFiles())
        {
            if ("data.json".Equals(file.Name) || "settings.xml".Equals(file.Name))
            {
                file.Delete();
            }
        }
    }

    /// <summary>
    /// Sets only the Cheat flag, and does nothing when no Server instance exists.
    /// </summary>
    public void Cheat()
    {
        if (MonoSingleton<Server>.HasInstance)
        {
            MonoSingleton<Server>.Instance.Cheat = true;
        }
    }
}
