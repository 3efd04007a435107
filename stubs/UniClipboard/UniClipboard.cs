// Stand-in for the UniClipboard plugin (the device's clipboard): there is no device clipboard here, so
// the text that the game copies is logged.
using UnityEngine;

public static class UniClipboard
{
    public static void SetText(string text)
    {
        Debug.Log("Clipboard: " + text);
    }
}
