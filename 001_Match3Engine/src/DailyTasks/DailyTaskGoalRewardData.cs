/*
 * A daily task with the reward for doing it (DailyTasksPart.GetGoalRewardData): the task, the
 * reward's type and count.
 */
namespace DailyTasks
{
	public class DailyTaskGoalRewardData
	{
		public DailyTaskGoalData goal;

		public RewardType reward;

		public int rewardCount;
	}
}
