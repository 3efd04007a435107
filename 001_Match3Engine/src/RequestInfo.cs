/*
 * Describes a friend entry shown as either a request or a gift, with an optional click handler for
 * its UI item.
 */
using System;
using Assets.Scripts.Network.DTOs;

public class RequestInfo
{
    public enum RequestType
    {
        Request,
        Gift
    }

    /// <summary>
    /// Sets only the friend and the type; OnItemClick stays null until a caller assigns it.
    /// </summary>
    public RequestInfo(ConnectFriendResponse.FriendInfo friendInfo, RequestType requestType)
    {
        this.friendInfo = friendInfo;
        Type = requestType;
    }

    public RequestType Type;
    public Action<UIRequestItem> OnItemClick;

    public string GetFriendPictureUrl()
    {
        return null;
    }

    public ConnectFriendResponse.FriendInfo friendInfo;
}
