/*
 * Holds one invitation campaign parsed from server JSON: an optional date window, a minimum level,
 * a per-day limit and friend-count reward tiers. IsAvailable combines the three checks, and a zero
 * value in any of those fields means no limit. GetRewardList picks the tier that the player's
 * friend count reaches.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core;
using SimpleJSON;

namespace Assets.Scripts.Controllers.Game
{
	public class InvitationSettings
	{
		private const string DATE_STRING_FORMAT = "yyyy-MM-dd HH:mm";
		private static System.Globalization.CultureInfo _enUS = new System.Globalization.CultureInfo("en-US");


		public string Id { get; private set; }
		public int StartTime { get; private set; }
		public int EndTime { get; private set; }
		public int Frequency { get; private set; }
		public int Level { get; private set; }
		public List<InvitationRewardList> Rewards { get; private set; }

		public InvitationSettings()
		{
		}

		public static InvitationSettings CreateByJson(JSONNode json)
		{
			InvitationSettings inv = new InvitationSettings();
			inv.Id = json["id"];
			DateTime dt;
			// A date that is missing or does not match the format exactly leaves the time at 0,
			// which CheckDate treats as unbounded.
			if (json["start"] != null && DateTime.TryParseExact(json["start"], DATE_STRING_FORMAT, _enUS, System.Globalization.DateTimeStyles.None, out dt))
			{
				inv.StartTime = DateTimeUtils.DateTimeToUnixTime(dt);
			}
			if (json["end"] != null && DateTime.TryParseExact(json["end"], DATE_STRING_FORMAT, _enUS, System.Globalization.DateTimeStyles.None, out dt))
			{
				inv.EndTime = DateTimeUtils.DateTimeToUnixTime(dt);
			}
			inv.Frequency = json["frequency"].AsInt;
			inv.Level = json["level"].AsInt;
			inv.Rewards = new List<InvitationRewardList>();
			for (int i = 0; i < json["rewards"].Count; ++i)
			{
				int users = json["rewards"][i]["users"].AsInt;
				RewardsList rl = new RewardsList(json["rewards"][i]["list"].AsArray, "reward");
				inv.Rewards.Add(new InvitationRewardList(users, rl));
			}
			return inv;
		}

		public bool IsAvailable()
		{
			if (!CheckDate())
			{
				return false;
			}
			if (!CheckLevel())
			{
				return false;
			}
			if (!CheckDailyLimit())
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns the tier with the largest positive Users value not above friendsAmount, whatever
		/// the list order. With tiers 3, 5 and 10 and 7 friends it returns tier 5; with fewer than
		/// 3 friends it returns null. Among equal Users values the first one wins.
		/// </summary>
		public RewardsList GetRewardList(int friendsAmount)
		{
			InvitationRewardList r = null;
			int min = 0;
			foreach (InvitationRewardList i in Rewards)
			{
				if (i.Users > min)
				{
					if (friendsAmount >= i.Users)
					{
						min = i.Users;
						r = i;
					}
				}
			}
			return r == null ? null : r.RewardsList;
		}

		private bool CheckDate()
		{
			// Both bounds are strict, so the start and end instants themselves count as outside
			// the window.
			return (StartTime == 0 || StartTime < DateTimeUtils.GetCurrentTime()) && (EndTime == 0 || EndTime > DateTimeUtils.GetCurrentTime());
		}

		private bool CheckLevel()
		{
			return Level == 0 || MonoSingleton<StorageController>.Instance.Progress.Match3Level >= Level;
		}

		private bool CheckDailyLimit()
		{
			if (Frequency == 0)
			{
				return true;
			}
			int today = MonoSingleton<StorageController>.Instance.InvitationHistory.GetActualRewardDayCount();
			return today < Frequency;
		}
	}
}
