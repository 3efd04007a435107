/*
 * Invitation window showing connected friends and a friendies progress count. Opening resets the
 * friend count to zero, shows the current friendies count, restores the last list-or-icon state
 * and asks the invite system to connect friends. DisplayFriends fills the neighbor list from a
 * friend response, and FrendiesUpdated UI events refresh the count. The copy and share buttons
 * hand off to the invite system.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.Types;
using Assets.Scripts.UI.Extensions;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine
{
    [ExecuteInEditMode]
    public class UIInvitationWindow : UIBaseWindow, ILocalize
    {
        [SerializeField] private UINeighborsContainer uiNeighborsContainer;

        [SerializeField] private GameObject neighborsIconGO;
        [SerializeField] private GameObject neighborsListGO;

        [SerializeField] private TMPro.TextMeshProUGUI _friendiesCountText;

        [Header("Buttons")]
        [SerializeField] private Button copyReferenceButton;
        [SerializeField] private Button shareLinkButton;

        [SerializeField] private TMPro.TextMeshProUGUI _friendCountText;
        [SerializeField] private Image _progressBarImage;

        public string path;

        /// <summary>
        /// Remembers whether the list or the placeholder icon was last shown, so that OpenWindow
        /// can restore it.
        /// </summary>
        private bool isNeighborListEnabled = true;

        protected override void CreateWindow()
        {
            base.CreateWindow();

            uiNeighborsContainer.Init();

            // Both button listeners are attached after the neighbors container is initialized.
            copyReferenceButton.onClick.AddListener(OnCopyReferenceClick);

            shareLinkButton.onClick.AddListener(OnShareLinkClick);
        }

        void OnCopyReferenceClick()
        {
            MonoSingleton<GameController>.Instance.Invite.CopyInviteReferenceToClipboard();
            // A confirmation popup follows the copy.
            UIMainController.Instance.GetWindow<UISimplePopupWindow>("InviteLinkCopied").OpenWindow();
        }

        void OnShareLinkClick()
        {
            MonoSingleton<GameController>.Instance.Invite.ShareLink();
        }

        public override void OpenWindow()
        {
            base.OpenWindow();
            // The friend count shows zero until DisplayFriends sets it.
            UpdateNumFriends(0);
            UpdateFrendiesCount(MonoSingleton<GameController>.Instance.GetFrendies());
            SetNeighborListEnabled(isNeighborListEnabled);
            MonoSingleton<GameController>.Instance.Invite.ConnectFriends();
        }

        public override void ReceiveUIEvents(UIEventsArgs args)
        {
            base.ReceiveUIEvents(args);

            switch (args.eventType)
            {
                case UIEventType.FrendiesUpdated:
                    // The cast assumes FrendiesUpdated always arrives as UIEventsValueChangedArgs;
                    // any other args type throws InvalidCastException.
                    UpdateFrendiesCount(((UIEventsValueChangedArgs) args).NewValue);
                    break;
            }
        }

        [ContextMenu("RemoveAllFriendsConnections")]
        public void RemoveAllFriendsConnections()
        {
            MonoSingleton<GameController>.Instance.Invite.RemoveAllFriendsConnections();
        }

        /// <summary>
        /// Editor test that fills the list with ten neighbors, each with a random name of 10 to 19
        /// characters and the same fixed avatar.
        /// </summary>
        [ContextMenu("GenerateNeighbors")]
        public void GenerateNeighbors()
        {
            var neighborsInfoList = new List<Neighbor>();
            for (var i = 0; i < 10; i++)
            {
                neighborsInfoList.Add(new Neighbor {
                    NeighborName = Assets.Scripts.UI.Utils.RandomTextGenerator.RandomString(Random.Range(10, 20)),
                    AvatarId = "https://encrypted-tbn0.gstatic.com/images?q=tbn:ANd9GcSKoAxjxjLZgDq5pcMrrnY_tFAcsuJK9faRfJw6jJZg7qJ-766kRQ",
                    Id = i });
            }

            uiNeighborsContainer.ClearAllItems();
            uiNeighborsContainer.Init();
            uiNeighborsContainer.UpdateContainer(neighborsInfoList);

            // Every label under elementsRoot gets trailing-dot wrapping after the container is
            // filled.
            var texts = uiNeighborsContainer.elementsRoot.GetComponentsInChildren<TMPro.TextMeshProUGUI>();

            foreach (var text in texts)
            {
                text.WrapWithTrailingDots();
            }
        }

        [ContextMenu("TestSetNeighborListEnabled")]
        public void TestSetNeighborListEnabled()
        {
            SetNeighborListEnabled(!isNeighborListEnabled);
        }

        public void OnLanguageSwitch()
        {
        }

        public void DisplayFriends(List<Assets.Scripts.Network.DTOs.ConnectFriendResponse.FriendInfo> objFriends)
        {
            // An empty response shows the placeholder icon instead of the list.
            SetNeighborListEnabled(objFriends.Count != 0);
            UpdateNumFriends(objFriends.Count);

            var neighborsInfoList = new List<Neighbor>();

            var fbFriendsList = MonoSingleton<SocialController>.Instance.FriendsPlatform.GetFriends();

            // Platform friends indexed by FriendId; a duplicate id makes Dictionary.Add throw.
            var friendsById = new Dictionary<string, FacebookSocialPlatform.FBFriend>();

            foreach (var fBFriend in fbFriendsList)
            {
                friendsById.Add(fBFriend.FriendId, fBFriend);
            }

            foreach (var obj in objFriends)
            {
                var photo =
                    "https://encrypted-tbn0.gstatic.com/images?q=tbn:ANd9GcSKoAxjxjLZgDq5pcMrrnY_tFAcsuJK9faRfJw6jJZg7qJ-766kRQ";
                // A missing name falls back to "Player <id>", e.g. id 42 gives "Player 42".
                var name = string.IsNullOrEmpty(obj.name) ? $"Player {obj.id}" : obj.name;

                // With a Facebook id, the avatar becomes that id's Graph picture, and the platform
                // friend's name, when found, replaces the server name.
                if (obj.fbid != null)
                {
                    photo = $"http://graph.facebook.com/{obj.fbid}/picture?type=square";

                    if (friendsById.ContainsKey(obj.fbid))
                    {
                        name = friendsById[obj.fbid].FriendName;
                    }
                }

                neighborsInfoList.Add(new Neighbor {
                    NeighborName = name,
                    AvatarId = photo,
                    Id = obj.id });
            }

            // The list follows response order, with one neighbor per server friend, including
            // friends without a Facebook id.
            uiNeighborsContainer.UpdateContainer(neighborsInfoList);
        }

        #region FriendiesStuff

        void UpdateNumFriends(int numFriends)
        {
            _friendCountText.text = numFriends.ToString();
        }

        private void UpdateFrendiesCount(int amount)
        {
            _friendiesCountText.text = amount.ToString();
            // Progress fills over 50 friendies: 25 gives 0.5, and Image clamps fillAmount to the
            // range 0 to 1, so 50 or more shows as full.
            _progressBarImage.fillAmount = amount / 50f;
        }

        #endregion

        void SetNeighborListEnabled(bool isEnabled)
        {
            isNeighborListEnabled = isEnabled;
            // The icon and the list are always shown in opposite states.
            neighborsIconGO.SetActive(!isEnabled);
            neighborsListGO.SetActive(isEnabled);
        }
    }
}
