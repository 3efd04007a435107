// Stand-in for the iOS keychain plugin's KeyChainBinding: one key and its data kept in the device's
// keychain. Here they are kept in PlayerPrefs (the engine stand-in's file); what is set and deleted is logged.
using UnityEngine;

public static class KeyChainBinding
{
    private const string KeyPref = "KeyChainBinding.key";
    private const string DataPref = "KeyChainBinding.data";

    public static void GetKeyChainData(out string key, out string data)
    {
        key = PlayerPrefs.HasKey(KeyPref) ? PlayerPrefs.GetString(KeyPref) : null;
        data = PlayerPrefs.HasKey(DataPref) ? PlayerPrefs.GetString(DataPref) : null;
    }

    public static void SetKeyChainData(string key, string data)
    {
        Debug.Log("KeyChain: set " + key + " = " + data);
        PlayerPrefs.SetString(KeyPref, key);
        PlayerPrefs.SetString(DataPref, data);
        PlayerPrefs.Save();
    }

    public static void DeleteKeyChainData()
    {
        Debug.Log("KeyChain: deleted");
        PlayerPrefs.DeleteKey(KeyPref);
        PlayerPrefs.DeleteKey(DataPref);
        PlayerPrefs.Save();
    }
}
