/*
 * Shared base for popups that pick Facebook friends for life requests. On open it asks the game
 * server for the friend list and hands the response to the invite controller to connect friends.
 * It refreshes the container once that completes. Every frame, Update scans the friend items to
 * drive the Select-all flag and to enable the action button only when at least one friend is
 * checked. CheckAll then sets every item to the opposite of that flag.
 */
using System.Collections.Generic;
using Assets.Scripts.Network.DTOs;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public abstract class UILifeRequestBase : UIPopupWindow
{
    public UIFriendsContainer FriendsContainer;
    public GameObject SelectAllFlag;
    public Button ButtonObject;
    public GameObject NoFriendsLabel;
    public GameObject BottomPanel;

    /// <summary>
    /// Reset to zero on every OpenWindow.
    /// </summary>
    protected int _permissionRequestsCounter;
    protected bool _allSelected = true;

    public bool AllSelected => _allSelected;

    protected override void CreateWindow()
    {
        base.CreateWindow();
        FriendsContainer.Init();
    }

    protected void NoFriendsAction()
    {
        NoFriendsLabel.SetActive(true);
        ButtonObject.gameObject.SetActive(false);
        BottomPanel.SetActive(false);
    }

    public void Close()
    {
        CloseWindow();
    }

    public void CheckAll()
    {
        foreach (KeyValuePair<string, UIFriend> el in FriendsContainer.GetAllItems())
        {
            // With all selected, every item is unchecked; otherwise every item is checked.
            el.Value.Check(!_allSelected);
        }
    }

    public void Update()
    {
        // Starts true only when there are items; any unchecked item clears it, so an empty list
        // leaves Select-all off.
        bool foundFilled = FriendsContainer.GetAllItems().Count > 0;
        bool foundActive = false;

        foreach (KeyValuePair<string, UIFriend> el in FriendsContainer.GetAllItems())
        {
            if (el.Value.Active)
            {
                foundActive = true;
                // Stops early once one checked and one unchecked item have been seen, since both
                // results are then settled.
                if (!foundFilled) break;
            }
            else if (foundFilled)
            {
                foundFilled = false;
                if (foundActive) break;
            }
        }

        SelectAllFlag.SetActive(foundFilled);
        _allSelected = foundFilled;
        ButtonObject.interactable = foundActive;
    }

    protected void OnFriendsListReceived(ConnectFriendResponse obj)
    {
        MonoSingleton<GameController>.Instance.Invite.ConnectFBFriends(obj, () => FriendsContainer.UpdateContainer(obj.friends));
    }

    public override void OpenWindow()
    {
        base.OpenWindow();
        NoFriendsLabel.SetActive(false);
        _permissionRequestsCounter = 0;
        if (ResourceManager.GetGeneralSettings().DebugMode && AccessToken.CurrentAccessToken != null)
        {
            Debug.Log(AccessToken.CurrentAccessToken.ExpirationTime.ToString("yy-MM-dd HH:mm:ss"));
        }

        GameServer.Instance.Invite.RequestFriendsList(OnFriendsListReceived);
    }
}
