/*
 * Fetches invitation settings from the game server, keeps the entry whose id is "Default", and
 * manages a one-time reward for inviting friends. Construction starts the request, and a failed
 * request is retried on later level changes. When settings arrive and a reward is available, an
 * invite popup is queued for the garden scene if the player is logged in to the friends platform.
 * Callers pick a tier with GetRewardList and park it with WaitForReward. ReceiveReward later
 * grants it and records the invited friend count.
 */
using System;
using Assets.Scripts.Core;
using SimpleJSON;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
	public class InvitationController : IGameUnit
	{
		private const string INVITATION_DEFAULT_SETTINGS_NAME = "Default";
		private InvitationSettings _defaultSettings;

		private bool _receivedOnce;
		private bool _errorOnPreviousRequest;
		private RewardsList _waitingRewardList;

		public InvitationController()
		{
			UpdateInvitationSettings();
		}

		public bool IsInvitationRewardsAvailable()
		{
			// Returns false in any of these cases: this instance has already granted a reward, a
			// tier is waiting to be granted, settings have not arrived, or the date, level or
			// daily-limit check fails.
			return !_receivedOnce && _waitingRewardList == null && _defaultSettings != null && _defaultSettings.IsAvailable();
		}

		public RewardsList GetRewardList(int friendsAmount)
		{
			if (!IsInvitationRewardsAvailable())
			{
				return null;
			}
			return _defaultSettings.GetRewardList(friendsAmount);
		}

		public void WaitForReward(RewardsList rl)
		{
			_waitingRewardList = rl;
		}

		public void ReceiveReward(int amount)
		{
			if (_waitingRewardList != null)
			{
				_receivedOnce = true;
				_waitingRewardList.ReceiveAllRewards(RewardSourceType.Default);
				if (MonoSingleton<AnalyticsController>.HasInstance)
				{
					MonoSingleton<AnalyticsController>.Instance.TrackReward(_waitingRewardList, "invitation", "location");
				}
				_waitingRewardList = null;
				MonoSingleton<StorageController>.Instance.InvitationHistory.StoreInvitationReward();
			}

			// Runs whether or not a reward was waiting, so the friend count is stored even after
			// the one-time reward.
			MonoSingleton<StorageController>.Instance.InvitationHistory.AddInviteFriends(amount);
		}

		public void OnGameReset()
		{
		}

		public void OnGameStart()
		{
		}

		public void OnLevelChanged(string levelName)
		{
			// Retries only after a failed request that left no settings.
			if (_errorOnPreviousRequest && _defaultSettings == null)
			{
				UpdateInvitationSettings();
			}
		}

		public void OnGameEvent(GameEventArgs args)
		{
		}

		private void UpdateInvitationSettings()
		{
			if (!GameServer.Instance.GetInvitations(OnGotInvitations))
			{
				_errorOnPreviousRequest = true;
			}
		}

		private void OnGotInvitations(GameServerResponse resp)
		{
			if (resp.status == GameServerResponseStatus.Ok)
			{
				try
				{
					JSONArray invitationSettings = resp.data["list"].AsArray;
					for (int i = 0; i < invitationSettings.Count; ++i)
					{
						InvitationSettings inv = InvitationSettings.CreateByJson(invitationSettings[i]);
						if (INVITATION_DEFAULT_SETTINGS_NAME.Equals(inv.Id))
						{
							_defaultSettings = inv;
							AutoShow();
							break;
						}
					}
				}
				catch (Exception e)
				{
					Debug.LogError("Can't parse invitation settings " + e.Message);
				}
			}
			else
			{
				_errorOnPreviousRequest = true;
			}
		}

		private void AutoShow()
		{
			if (IsInvitationRewardsAvailable() && MonoSingleton<SocialController>.Instance.FriendsPlatform.IsLoggedIn())
			{
				MonoSingleton<GameController>.Instance.GardenSceneGameEventsQueue.Enqueue(new ShowPopupGameEvent<UIInviteFriendsPopUp>("InviteFriends", delegate(UIInviteFriendsPopUp x)
				{
					x.OpenPopUpWithRewardSet(InvitationType.MainScene);
				}));
			}
		}
	}
}
