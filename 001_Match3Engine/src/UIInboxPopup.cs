/*
 * Shows the inbox of roulette offers and friends' lives gifts and requests, and switches to a
 * placeholder block when the inbox cannot be shown. With a Normal status only the roulette
 * messages are listed. For any status other than the three handled ones, it shows the requests
 * block and asks MessagesManager to receive the inbox; the result comes back as a MessagesReceived
 * UI event. Every listed message has its click routed to ItemClicked, and Process answers all
 * requests and accepts gifts in bulk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Network.DTOs;
using UnityEngine;

public class UIInboxPopup : UIPopupWindow
{
    public UIInboxContainer InboxContainer;

    public List<InboxMessage> Inbox;

    [SerializeField] private GameObject _requestsBlock;
    [SerializeField] private GameObject _lostConnectionBlock;
    [SerializeField] private GameObject _noFriendsBlock;
    [SerializeField] private GameObject _noFBConectBlock;

    /// <summary>
    /// The placeholder block now active, or null when the message list is shown.
    /// </summary>
    private GameObject _currentOpenedBlock;

    protected override void CreateWindow()
    {
        InboxContainer.Init();
        base.CreateWindow();
    }

    public override void OpenWindow()
    {
        base.OpenWindow();

        var status = SimpleMonoSingleton<MessagesManager>.Instance.GetInboxStatus();
        if (status == MessagesManager.InboxStatus.Normal)
        {
            SwitchBlock(InboxBlock.none);
            Inbox = SimpleMonoSingleton<MessagesManager>.Instance.GetRouletteInbox().ToList();
            // Wires each message's click to ItemClicked, which dispatches on message type.
            Inbox.ForEach(x => x.ItemClick = ItemClicked);
            InboxContainer.UpdateContainer(Inbox);
        }
        else if (status == MessagesManager.InboxStatus.NoFBRiends)
        {
            SwitchBlock(InboxBlock.noFriendsBlock);
        }
        else if (status == MessagesManager.InboxStatus.NoFBConnect)
        {
            SwitchBlock(InboxBlock.noFBConectBlock);
        }
        else
        {
            SwitchBlock(InboxBlock.requestsBlock);
            SimpleMonoSingleton<MessagesManager>.Instance.ReceiveInbox();
        }
    }

    public override void ReceiveUIEvents(UIEventsArgs args)
    {
        base.ReceiveUIEvents(args);

        switch (args.eventType)
        {
            case UIEventType.MessagesReceived:
                // Only MessagesReceived is handled here; other events go only to the base class.
                OnMessagesReceived(args as UIEventInboxArgs);
                break;
        }
    }

    public void OpenNeighborsWindow()
    {
        UIMainController.Instance.GetWindow<UIInvitationWindow>("Invitation").OpenWindow();
    }

    public void Process()
    {
        // Collects friends whose lives messages are requests rather than gifts.
        var askers = new List<ConnectFriendResponse.FriendInfo>();
        InboxContainer.Foreach(x =>
        {
            var lm = x.Origin as LivesInboxMessage;
            if (lm != null && lm.Type == RequestInfo.RequestType.Request)
            {
                askers.Add(lm.friendInfo);
            }
        });
        if (askers.Count > 0)
        {
            // Gifts are accepted only after sending finishes, through AcceptAllGiftsAndClose,
            // which passes sentSomething as true.
            SimpleMonoSingleton<MessagesManager>.Instance.SendLives(askers, AcceptAllGiftsAndClose);
            SimpleMonoSingleton<MessagesManager>.Instance.CloseRequest(askers.Select(x => x.id.ToString()).ToList());
        }
        else
        {
            AcceptAllGifts(false);
        }
    }

    public void ConnectToFacebook()
    {
        CloseWindow();
        MonoSingleton<SocialController>.Instance.FriendsPlatform.LoginToFbWithInternetChecking(FacebookSocialPlatform.FbLoginRewardedType.None);
    }

    private void OnMessagesReceived(UIEventInboxArgs args)
    {
        if (args.error)
        {
            // On error the list is emptied and the lost-connection block is shown.
            InboxContainer.ClearContainer();
            SwitchBlock(InboxBlock.lostConnectionBlock);
        }
        else
        {
            SwitchBlock(InboxBlock.none);
            // Roulette messages come first, followed by the received ones.
            Inbox = SimpleMonoSingleton<MessagesManager>.Instance.GetRouletteInbox().ToList();
            Inbox.AddRange(args.inbox);
            Inbox.ForEach(x => x.ItemClick = ItemClicked);
            InboxContainer.UpdateContainer(Inbox);
        }
    }

    /// <summary>
    /// Casts to each message type in turn and calls the matching overload; messages of other types
    /// do nothing.
    /// </summary>
    private void ItemClicked(InboxMessage msg)
    {
        var rmsg = msg as RouletteInboxMessage;
        if (rmsg != null)
        {
            ItemClicked(rmsg);
            return;
        }
        var lmsg = msg as LivesInboxMessage;
        if (lmsg != null)
        {
            ItemClicked(lmsg);
            return;
        }
    }

    private void ItemClicked(RouletteInboxMessage msg)
    {
        // Closes first, then queues the roulette popup at High priority, keyed by the roulette id,
        // so it opens through the garden-scene event queue.
        CloseWindow();

        var Roulette = MonoSingleton<GameController>.Instance.Roulette.GetRouletteById(msg.RouletteId);
        MonoSingleton<GameController>.Instance.GardenSceneGameEventsQueue.Enqueue(
            new ShowPopupGameEvent<UIRouletteWindow>("Roulette",
                (w) =>
                {
                    w.OpenWindow();
                    w.SetData(Roulette);
                }, GameEventsPriority.High, Roulette.Id));
    }

    private void ItemClicked(LivesInboxMessage msg)
    {
        if (msg.Type == RequestInfo.RequestType.Gift)
        {
            // A gift adds one heart only below the hearts limit. At the limit the lives-full popup
            // opens and the message stays in the list.
            if (MonoSingleton<GameController>.Instance.IsHeartsLimitReached() == false)
            {
                SimpleMonoSingleton<MessagesManager>.Instance.AcceptGift(new List<string>{msg.friendInfo.id.ToString()});
                MonoSingleton<GameController>.Instance.AddHearts(1);
                InboxContainer.Remove(InboxContainer.GetUIElement(msg));
                CheckForClose();
            }
            else
            {
                var lifeFullPopup = UIMainController.Instance.GetWindow<UILivesFullPopup>("LivesFullPopup");
                lifeFullPopup.OpenPopup(x => { });
            }
        }
        else
        {
            // Answering a request removes its element at once. CheckForClose runs as the send
            // callback, so the popup closes after sending if nothing is left.
            SimpleMonoSingleton<MessagesManager>.Instance.SendLives(new List<ConnectFriendResponse.FriendInfo> { msg.friendInfo }, CheckForClose);
            SimpleMonoSingleton<MessagesManager>.Instance.CloseRequest(new List<string> { msg.friendInfo.id.ToString() });
            InboxContainer.Remove(InboxContainer.GetUIElement(msg));
        }
    }

    private void CheckForClose()
    {
        // Closes when the container has no items, so answering the last message ends the inbox.
        if (InboxContainer.GetAllItems().Count <= 0)
        {
            CloseWindow();
        }
    }

    /// <summary>
    /// Hides the previous block before showing the new one, keeping at most one block active; none
    /// leaves all hidden.
    /// </summary>
    private void SwitchBlock(InboxBlock block)
    {
        if (_currentOpenedBlock != null)
        {
            _currentOpenedBlock.SetActive(false);
        }
        switch (block)
        {
            case InboxBlock.requestsBlock:
                _currentOpenedBlock = _requestsBlock;
                _currentOpenedBlock.SetActive(true);
                break;
            case InboxBlock.lostConnectionBlock:
                _currentOpenedBlock = _lostConnectionBlock;
                _currentOpenedBlock.SetActive(true);
                break;
            case InboxBlock.noFriendsBlock:
                _currentOpenedBlock = _noFriendsBlock;
                _currentOpenedBlock.SetActive(true);
                break;
            case InboxBlock.noFBConectBlock:
                _currentOpenedBlock = _noFBConectBlock;
                _currentOpenedBlock.SetActive(true);
                break;
            default:
                _currentOpenedBlock = null;
                break;
        }
    }

    /// <summary>
    /// With nothing sent and hearts full, the lives-full popup opens and the inbox stays open.
    /// Otherwise gifts are accepted one by one while below the limit, so with room for two of four
    /// gifts only two are accepted, and then the popup closes.
    /// </summary>
    private void AcceptAllGifts(bool sentSomething)
    {
        if (!sentSomething && MonoSingleton<GameController>.Instance.IsHeartsLimitReached())
        {
            var lifeFullPopup = UIMainController.Instance.GetWindow<UILivesFullPopup>("LivesFullPopup");
            lifeFullPopup.OpenPopup(x => { });
            return;
        }

        InboxContainer.Foreach(x =>
        {
            var lm = x.Origin as LivesInboxMessage;
            if (lm != null && lm.Type == RequestInfo.RequestType.Gift)
            {
                if (MonoSingleton<GameController>.Instance.IsHeartsLimitReached() == false)
                {
                    SimpleMonoSingleton<MessagesManager>.Instance.AcceptGift(new List<string>{lm.friendInfo.id.ToString()});
                    MonoSingleton<GameController>.Instance.AddHearts(1);
                }
            }
        });
        CloseWindow();
    }

    private void AcceptAllGiftsAndClose()
    {
        AcceptAllGifts(true);
    }
}
