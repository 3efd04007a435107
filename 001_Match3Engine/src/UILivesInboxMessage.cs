/*
 * Lives inbox row that adds the sender name, shows either the Facebook frame or the normal frame,
 * and loads an avatar into the icon asynchronously.
 */
using UnityEngine;
using TMPro;
using static GameManager.Managers;
using Assets.Scripts.Network.DTOs;
using UnityEngine.UI;

public class UILivesInboxMessage : UIInboxMessage
{
	public TMP_Text NameTextElement;
    public Image iconImage;
    public Image frameNormal;
    public Image frameFB;

	protected override void OnOriginSet()
	{
		base.OnOriginSet ();
		NameTextElement.text = Origin.GetNameText ();
		// This cast is not checked for null, so Origin must be a LivesInboxMessage.
		var livesInboxMessage = Origin as LivesInboxMessage;
        var friendInfo = livesInboxMessage.friendInfo;
        bool fbFriend = livesInboxMessage.IsSenderFbFriend;
        frameFB.gameObject.SetActive(fbFriend);
        frameNormal.gameObject.SetActive(!fbFriend);

        string fbid = friendInfo.fbid;
        int aid = 0;
        // The aid is parsed from its string form; when aid is null it stays 0.
        if (friendInfo.aid != null)
        {
            aid = int.Parse(friendInfo.aid.ToString());
        }
        
        // The Facebook avatar is used only when there is an fbid and no positive aid. With aid
        // "12", game avatar 12 is loaded even if an fbid exists.
        if(fbid != null && aid <= 0)
        {
            AvatarManager.GetFBAvatar(fbid, (sprite) =>
            {
                // The check skips the assignment if the icon was destroyed before the asynchronous
                // callback ran.
                if(iconImage != null)
                    iconImage.sprite = sprite;

            }, 0);
        }
        else
        {
            AvatarManager.GetGameAvatar((sprite) =>
            {
                if (iconImage != null)
                    iconImage.sprite = sprite;

            }, aid);
        }
    }
}
