/*
 * Start screen window that holds references to its buttons, log toggle and themed skin objects. It
 * can clear the local storage key chain. SetGameSkin activates only the skin objects whose name
 * matches the current thematic skin.
 */
using Firebase;
using Firebase.DynamicLinks;
using GameManager;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIStartScreenWindow : UIBaseWindow
{
    public GameObject ResetButton;
    public GameObject CheatButton;
    public GameObject StartButton;
    public GameObject FacebookButton;
    public GameObject CoinsButton;
    public GameObject GameName;
    public GameObject Loading;

    [SerializeField]
    private GameObject _clearKeyChainButton;
    public Toggle EnableLogs;

    public List<SkinObject> SkinObjects;

    public void OnStartButtonClick()
    {
    }

    protected override void CreateWindow()
    {
        base.CreateWindow();
    }

    public override void OpenWindow()
    {
        base.OpenWindow();
    }

    public void ClearKeyChain()
    {
        GlobalStorageController.Instance.LocalStorage.ClearKeyChain();
    }

    private void SetGameSkin(bool res)
    {
        // When res is false or no thematic name is set, the skin named default is used.
        string tematicSkinName = (!res) ? null : ResourceManager.GetGameSettings().GetCurrentTematicSkinName();
        if (string.IsNullOrEmpty(tematicSkinName))
        {
            tematicSkinName = "default";
        }

        foreach (SkinObject so in SkinObjects)
        {
            // Every other skin object is deactivated, so only name matches stay visible.
            so.gObj.SetActive(so.name.Equals(tematicSkinName));
        }
    }
}
