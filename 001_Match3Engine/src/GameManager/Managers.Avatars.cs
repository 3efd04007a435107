/*
 * The players' avatars for the friends' rows: a Facebook friend's picture (loaded through the Facebook
 * platform, kept there by id) or one of the game's own avatars (ProfileSettings, by its key).
 */
using System;
using Assets.Scripts.Core;
using UnityEngine;

namespace GameManager
{
	public static partial class Managers
	{
		public static class AvatarManager
		{
			public static void GetFBAvatar(string fbId, Action<Sprite> callback, int id)
			{
				MonoSingleton<SocialController>.Instance.FriendsPlatform.GetUserImage(fbId, id.ToString(), (error, texture) =>
				{
					if (texture != null)
					{
						callback(Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)));
					}
				});
			}

			public static void GetGameAvatar(Action<Sprite> callback, int avatarKey)
			{
				callback(ResourceManager.GetProfileSettings().GetSpriteByAvatarKey(avatarKey));
			}
		}
	}
}
