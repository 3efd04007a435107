/*
 * Facebook friends provider that loads friends and invitable friends through list callbacks. It
 * also returns those lists, or a single friend found by id.
 */
using static FacebookSocialPlatform;
using System;
using System.Collections.Generic;
using UnityEngine;


public interface ISFBFriends
{
    void LoadFriends(Action<List<FBFriend>> callback);
    void LoadInvitableFriends(Action<List<FBFriend>> callback);
    List<FBFriend> GetFriends ();
    /// <summary>
    /// A lookup by id covers only the friends list; invitable friends have their own lookup below.
    /// </summary>
    FBFriend GetFriendById (string id);
    List<FBFriend> GetInvitableFriends ();
    FBFriend GetInvitableFriendById (string id);
}
