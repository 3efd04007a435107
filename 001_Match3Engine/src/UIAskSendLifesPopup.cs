/*
 * A popup for asking friends for lives or sending lives to them. Init chooses which request button
 * is shown and stores it as currentRequestButton. Opening resets a counter and fetches friends
 * through the invite service; the callback fills the friend container and sets button visibility
 * and description text. Update recomputes each frame whether all or any friends are checked, which
 * drives the select-all flag and the request button. The ask and send handlers collect the checked
 * friends and pass them to the messages manager along with CloseWindow.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using Assets.Scripts.Network.DTOs;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;


public class UIAskSendLifesPopup : UIPopupWindow
{
    public UIFriendsContainer FriendsContainer;
    public GameObject SelectAllFlag;
    public GameObject BottomPanel;

    [FormerlySerializedAs("AskLivesButton")]
    public Button AskLifesButton;
    public Button SendLifesButton;
    /// <summary>
    /// Assigned only in Init and used without a null check by Update and OnFriendsListReceived, so
    /// Init must be called before either of those runs.
    /// </summary>
    private Button currentRequestButton;

    public Button InviteFbFriendsButton;
    public Button InviteOtherFriendsButton;
    public Button CopyInviteLinkButton;
    public TextMeshProUGUI titleText;
    public TextMeshProUGUI descriptionText;

    protected int _permissionRequestsCounter;
    /// <summary>
    /// Mirrors the last Update result. CheckAll toggles from it: pressing when every friend is
    /// checked clears them all, and otherwise it checks them all.
    /// </summary>
    protected bool _allSelected = true;
    public bool AllSelected { get { return _allSelected; } }

    /// <summary>
    /// When set, OnFriendsListReceived treats the received friend list as empty.
    /// </summary>
    private bool _forceNoFriends;

    protected override void CreateWindow()
    {
        base.CreateWindow();
        FriendsContainer.Init();
    }

    public override void OpenWindow()
    {
        base.OpenWindow();
        _permissionRequestsCounter = 0;

        if (ResourceManager.GetGeneralSettings().DebugMode && Facebook.Unity.AccessToken.CurrentAccessToken != null)
        {
            Debug.Log(Facebook.Unity.AccessToken.CurrentAccessToken.ExpirationTime.ToString("yy-MM-dd HH:mm:ss"));
        }

        ConnectFriends();

        this.BringToTheForeground();
    }

    private void ConnectFriends()
    {
        GameController.Instance.Invite.ConnectFriends(OnFriendsListReceived);
    }

    /// <summary>
    /// Passes the messages manager's ask call to ProcessLifesRequest; SendLives differs only in
    /// passing the send call.
    /// </summary>
    public void AskLives()
    {
        ProcessLifesRequest((list, action) => MessagesManager.Instance.AskLives(list, action));
    }

    public void SendLives()
    {
        ProcessLifesRequest((list, action) => MessagesManager.Instance.SendLives(list, action));
    }

    public void Init(bool isAsk)
    {
        // The title key depends on isAsk and is looked up in the Facebook language section.
        var title = isAsk ? "AskForHearts.Title" : "SendHearts.Title";
        titleText.text = Language.Get(title, "Facebook");
        AskLifesButton.gameObject.SetActive(isAsk);
        SendLifesButton.gameObject.SetActive(!isAsk);
        currentRequestButton = isAsk ? AskLifesButton : SendLifesButton;
    }
    
    public void OnInviteFbFriendsButtonClick()
    {
        // Removing the handler before adding it keeps a single subscription even when the button
        // is pressed several times.
        SocialController.Instance.FriendsPlatform.OnFbLogin -= FbLoginCallBack;
        SocialController.Instance.FriendsPlatform.OnFbLogin += FbLoginCallBack;

        // A player who has never logged in to Facebook sees the sign-in window; otherwise a login
        // is tried directly.
        if (!StorageController.Instance.Progress.EverLoginToFacebook)
        {
            UIBaseWindow facebookSignIn = UIMainController.Instance.GetWindow("FacebookSignIn");
            facebookSignIn.OpenWindow();
            facebookSignIn.BringToTheForeground();
        }
        else
        {
            SocialController.Instance.FriendsPlatform.LoginToFbWithInternetChecking();
        }
    }

    public void FbLoginCallBack(bool succes)
    {
        // The handler unsubscribes itself so it runs once per attempt; on success it shows the
        // Facebook reward popup and reloads the friend list.
        SocialController.Instance.FriendsPlatform.OnFbLogin -= FbLoginCallBack;
        if (succes)
        {
            UIRewardWindow window = UIMainController.Instance.GetWindow<UIRewardWindow>("RewardReceived");
            window.ChangeRewardPopUp(UIRewardType.Facebook, 0, 0);
            window.OpenWindow();
            ConnectFriends();
        }
    }

    public void OnInviteOtherFriendsButtonClick()
    {
        GameController.Instance.Invite.ShareLink();
    }

    public void OnCopyInviteLinkButtonClick()
    {
        GameController.Instance.Invite.OnCopyLinkButtonClicked();
    }

    protected void NoFriendsAction()
    {
    }

    public void Close()
    {
        CloseWindow();
    }

    public void CheckAll()
    {
        foreach (var p in FriendsContainer.GetAllItems())
        {
            p.Value.Check(!_allSelected);
        }
    }

    public void Update()
    {
        // Starts true only when there are items. The loop clears it at the first unchecked friend
        // and stops once both answers are settled. For checked, unchecked, checked: the first item
        // sets any to true, the second sets all to false, and the loop breaks.
        bool allSelected = FriendsContainer.GetAllItems().Count > 0;
        bool isAnySelected = false;

        foreach (var p in FriendsContainer.GetAllItems())
        {
            if (p.Value.Active)
            {
                isAnySelected = true;

                if (!allSelected)
                    break;
            }
            else if (allSelected)
            {
                allSelected = false;

                if (isAnySelected)
                    break;
            }
        }

        SelectAllFlag.SetActive(allSelected);
        _allSelected = allSelected;

        // The request button can be clicked only while at least one friend is checked.
        currentRequestButton.interactable = isAnySelected;
    }

    public void OnForceNoFriendsToggle()
    {
        // Flipping the flag fetches friends again so the container reflects the new setting.
        _forceNoFriends = !_forceNoFriends;
        ConnectFriends();
    }

    protected void OnFriendsListReceived(ConnectFriendResponse obj)
    {
        List<ConnectFriendResponse.FriendInfo> list;

        if (_forceNoFriends)
        {
            list = new List<ConnectFriendResponse.FriendInfo>();
        }
        else
        {
            list = obj.friends;
        }
        
        FriendsContainer.UpdateContainer(list);

        // A null list counts as no friends, the same as an empty one.
        var hasFriends = list != null && list.Count > 0;

        var isLoggedIntoFacebook = SocialController.Instance.FriendsPlatform.IsLoggedIn();

        // The Facebook invite button is shown only while the player is not logged in.
        InviteFbFriendsButton.gameObject.SetActive(!isLoggedIntoFacebook);

        currentRequestButton.gameObject.SetActive(hasFriends);
        BottomPanel.SetActive(hasFriends);
        SelectAllFlag.SetActive(hasFriends);

        var descriptionKey = string.Empty;
        // Having no friends takes priority over login state, so a logged-in player with zero
        // friends gets the no-friends text.
        if (!hasFriends)
        {
            descriptionKey = "AskSendLifes.NoFriendsInfo";
        }
        else if (!isLoggedIntoFacebook)
        {
            descriptionKey = "AskSendLifes.NoLoginInfo";
        }
        else
        {
            descriptionKey = "AskSendLifes.LoginInfo";
        }
        descriptionText.text = Language.Get(descriptionKey, "Common");
    }

    protected void ProcessLifesRequest(System.Action<List<ConnectFriendResponse.FriendInfo>, System.Action> processLifesRequestAction)
    {
        List<string> lst = new List<string>();
        FriendsContainer.Foreach(x =>
        {
            if (x.Active)
            {
                lst.Add(x.Origin.FriendInfo2.id.ToString());
            }
        });

        // Builds the list from each checked item's FriendInfo2; CloseWindow is passed as the
        // action argument alongside it.
        var lifesRequestActionParameter = FriendsContainer.GetAllItems().Where(x => x.Value.Active).Select(x => x.Value.Origin.FriendInfo2).ToList();

        processLifesRequestAction(lifesRequestActionParameter, CloseWindow);
    }
}
